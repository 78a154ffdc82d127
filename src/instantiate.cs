using System;
using UnityEngine;

/// <summary>
/// When the fire button is pressed, instantiates SpawnedParticle at the
/// world position under the mouse cursor, at a fixed depth from the main camera.
/// </summary>
[Serializable]
public partial class instantiate : MonoBehaviour
{
  public GameObject SpawnedParticle;
  public virtual void Start()
  {
  }
  public virtual void Update()
  {
    if(Input.GetButtonDown("Fire1"))
    {
        var fireMousePos = Input.mousePosition;
        // ScreenToWorldPoint reads z as distance in front of the camera; mousePosition's z is
        // zero, so without this the spawn lands at the camera.
        fireMousePos.z = 12.48309f;
        var target = Camera.main.ScreenToWorldPoint(fireMousePos);
        Instantiate(SpawnedParticle, target, Quaternion.identity);
    }
  }
}
