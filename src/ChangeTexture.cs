using UnityEngine;

/*
 * This code is used to change the texture of the GameObject' mesh.
 */

public class ChangeTexture : MonoBehaviour
{
    public GameObject mesh;
    public Texture2D texture;

    private bool changed;

    void Start()
    {
        changed = false;
    }

	/// <summary>
	/// Applies the texture once, the first frame the object is active; the log calls run every
	/// frame.
	/// </summary>
	void Update () 
    {

        Debug.Log("UPD");

		if(gameObject.activeInHierarchy && !changed)
		{
            Debug.Log("CHANGING");

            // Only the first material slot is replaced.
            mesh.renderer.materials[0].mainTexture = texture;

			changed = true;
		}
	}
}
