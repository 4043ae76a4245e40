/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ConfirmDialog : MonoBehaviour 
{
    void Start()
    {
        
    }

    void Update()
    {
  
    }
}
