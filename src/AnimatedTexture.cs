/*
 * Unity component whose Start and Update callbacks both have empty bodies.
 */
using UnityEngine;

public class AnimatedTexture : MonoBehaviour
{



    private void Start()
    {

    }

    private void Update()
    {

    }
}
