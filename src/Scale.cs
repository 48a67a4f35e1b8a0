using UnityEngine;
/// <summary>
/// Simple script that indicates that the object it's attached to is a scale
/// </summary>
public class Scale : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
