using UnityEngine;

/// <summary>
/// This script is made to manage when the player has to pass by a shrub
/// It check if the player passes under a certain level of y
/// </summary>
public class ForegroundManager : MonoBehaviour
{
    public Transform playerTransform;        
    public float yForeGroundLowerBound;     //Each shrub has their own level of y


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Way more easy than collision and move forward/backward in Z
        if (playerTransform.position.y < yForeGroundLowerBound)
        {
            // When the player is below the bound, the shrub moves behind at z = 1. Otherwise it
            // sits in front at z = -1.
            transform.position = new Vector3(transform.position.x, transform.position.y, 1);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        }
    }
}
