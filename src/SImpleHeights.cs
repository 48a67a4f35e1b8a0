using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SImpleHeights : MonoBehaviour
{
    public GameObject lightning;
    public AudioManager audioManager;
    /// <summary>
    /// Seconds into "Simple Heights", in ascending order, since entries are used in array order, at
    /// most one per frame.
    /// </summary>
    private float[] lightningTimers = new float[]{7f, 9.0f, 12.7f, 14.1f, 85.0f, 87.3f, 161.0f, 163.1f};
    private int lightningIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        audioManager.Play("Simple Heights");
    }

    // Update is called once per frame
    void Update()
    {
        if(lightningIndex < lightningTimers.Length && audioManager.GetTimer("Simple Heights") > lightningTimers[lightningIndex])
        {
            StartCoroutine(Lightning());
            lightningIndex++;
        }
    }

    /// <summary>
    /// Two 0.1 s flashes with a 0.1 s gap, 0.3 s in total.
    /// </summary>
    IEnumerator Lightning()
    {
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
    }
}
