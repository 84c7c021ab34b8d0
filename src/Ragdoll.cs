/*
 * Switches a body's bones between animated and physics-driven. The constructor collects every
 * Rigidbody and Collider under the model and deactivates them at once; activateRagdoll enables the
 * colliders, makes the bodies non-kinematic and pushes each bone, and deActivateRagdoll reverses
 * this. The activated flag makes repeated calls do nothing.
 */
using UnityEngine;

public class Ragdoll
{
	Component[] boneRig;
	Component[] boneColliders;
	bool activated;

	public Ragdoll( GameObject model)
	{
		this.boneRig= model.GetComponentsInChildren<Rigidbody>();
		this.boneColliders= model.GetComponentsInChildren<Collider>();
		
		// activated is set true first so the next call actually runs and disables the bones.
		activated= true;
		deActivateRagdoll();
	}
	
	public void deActivateRagdoll()
	{
		if( activated)
		{
			foreach ( Collider col in boneColliders )
				col.enabled = false;

			foreach ( Rigidbody rb in boneRig )
				rb.isKinematic = true;

			activated= false;
		}
	}

	public void activateRagdoll( bool right)
	{
		if( !activated)
		{
			foreach ( Collider col in boneColliders )
				col.enabled = true;
			
			foreach ( Rigidbody rb in boneRig )
				rb.isKinematic = false;
			
			// The push differs by side: (0.04, 0.02, 0) per bone for right, (-15, 2, 0) per bone
			// otherwise.
			if( right)
				foreach ( Rigidbody rb in boneRig )
					rb.AddForce(0.04F, 0.02F, 0);
			else
				foreach ( Rigidbody rb in boneRig )
					rb.AddForce(-15F, 2F, 0);
					

			activated= true;
		}
	}
}
