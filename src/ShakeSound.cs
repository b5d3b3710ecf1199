/*
 * Plays the attached AudioSource whenever ShackDo is invoked.
 */
using UnityEngine;

public class ShakeSound : MonoBehaviour
{
    bool b;

    void ShackDo()
    {
        GetComponent<AudioSource>().Play();
    }

}
