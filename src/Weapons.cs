/*
 * Shows the player's gun either stowed on the spine or held in the right hand by toggling two
 * child objects found by path under the model; the constructor finds them and starts stowed.
 * pickGuns shows the hand copy and hides the stowed one, and foldGuns, which foldAll simply calls,
 * does the reverse.
 */
using UnityEngine;

public class Weapons
{

	//transforms
	Transform rightHand_gun;
	Transform rightGun;


	public Weapons( GameObject model)
	{
		initGuns(model);
	}

	//--------- PRIVATE -----------

	void initGuns( GameObject model)
	{
		rightGun= model.transform.Find("Hip/Spine/Gun");
		rightHand_gun= model.transform.Find("Hip/Spine/Chest/R_Shoulder/R_Upper_Arm/R_Lower_Arm/R_Hand/gun");
		

		if( rightGun== null)
			Debug.LogError("!!!!! Error loading rightGun !!!!!");
		if( rightHand_gun== null)
			Debug.LogError("!!!!! Error loading rightHand !!!!!");
				
		foldGuns();
	}


	//--------- PUBLIC --------

		/// <summary>
		/// Guarda las armas en el lugar correspondiente (default)
		/// </summary>
	public void foldGuns()
	{
		this.rightGun.gameObject.SetActive(true);
		this.rightHand_gun.gameObject.SetActive(false);
	}


	public void pickGuns()
	{
		// Folding first means both objects end in the held state whatever they were before.
		foldAll();
		
		this.rightGun.gameObject.SetActive (false);
		this.rightHand_gun.gameObject.SetActive(true);
	}

	public void foldAll()
	{
		foldGuns();
	}

}
