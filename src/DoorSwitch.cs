/*
 * One-shot trigger switch. The first time an object named C_PLAYER enters, it calls unlock on the
 * linked Door and swaps its first child's texture from textureOff to textureOn.
 */
using UnityEngine;

public class DoorSwitch : MonoBehaviour
{

    private const int CLOSED = 0;
    private const int OPENED = 1;

    public Door door;
    public Texture2D textureOff;
    public Texture2D textureOn;

    private int state;

    private void Start()
    {
        state = CLOSED;

        // Missing references are only logged, and Start carries on.
        if (door == null)
        {
            Debug.LogError("Door Required");
        }

        if (textureOn == null)
        {
            Debug.LogError("Door On texture required");
        }

        if (textureOff == null)
        {
            Debug.LogError("Door Off texture required");
        }

        // Expects a first child with a renderer that carries the switch image.
        transform.GetChild(0).renderer.material.mainTexture = textureOff;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "C_PLAYER" && state == CLOSED)
        {
            door.unlock();
            state = OPENED;
            transform.GetChild(0).renderer.material.mainTexture = textureOn;
        }
    }


}
