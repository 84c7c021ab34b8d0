using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes by build index (see GameScenes), laid out with the game's classes as the editor would
/// have: the splash, the menu, the loading windows and the three levels. The textures, sounds and
/// clips that the editor would assign are blank objects named after their class and field.
/// </summary>
public static class Scenes
{
	/// Scene 0 shows Logo instead of DisplayLogo.
	public static bool logo;

	static Transform prefabs;

	public static void start()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Engine.addScene(GameScenes.LOGO, splash);
		Engine.addScene(GameScenes.MENU, menu);
		foreach (int loader in new[] { GameScenes.LOAD_0, GameScenes.LOAD_1, GameScenes.LOAD_2 })
		{
			Engine.addScene(loader, () => new GameObject("Loading").AddComponent<LoadingWindow>());
		}
		Engine.addScene(GameScenes.LEVEL0, level0);
		Engine.addScene(GameScenes.LEVEL1, level1);
		Engine.addScene(GameScenes.LEVEL2, level2);
		Engine.loadLevel(GameScenes.LOGO);
	}

	static void splash()
	{
		GameObject splash = new GameObject("Logo");
		if (logo)
		{
			add<Logo>(splash);
		}
		else
		{
			add<DisplayLogo>(splash);
		}
	}

	static void menu()
	{
		GameObject music = new GameObject("Music");
		source(music, "menu_music", true, false);
		Menu menu = add<Menu>(new GameObject("Menu"));
		menu.BackGroundTexture = Resource.loadTexture(Resource.MENU_BACKGROUND);
		menu.music = music;
	}

	// Doors, pick-ups, a zombie met by a blade, and spikes.
	static void level0()
	{
		level(60);
		GameObject sign = make("Sign", 9, 3);
		clips(sign, "SPIN");
		ActivateObject showSign = add<ActivateObject>(trigger("SignTrigger", 8, 1, 4));
		showSign.objectToActivate = sign;
		showSign.animate = true;
		showSign.animation_name = "SPIN";
		add<BulletCrate>(trigger("BulletCrate", 14, 0.5f, 0.5f, 0.25f));
		Zombie zombie = enemy<Zombie>(28, "ZOM_WALK", "ZOM_ATTACK");
		zombie.life = 9;
		add<Katana>(trigger("Katana", 28, 0.5f, 0.5f, 1));
		Door door = add<Door>(make("Door", 40, 0));
		door.gameObject.AddComponent<Renderer>();
		DoorSwitch doorSwitch = add<DoorSwitch>(trigger("DoorSwitch", 36, 1, 4));
		make("SwitchLight", 36, 2, doorSwitch.transform).AddComponent<Renderer>();
		doorSwitch.door = door;
		add<Spikes>(trigger("Spikes", 48, 0.6f, 1, -1.1f)).up = make("SpikesUp", 48, -0.5f).transform;
	}

	// Hidden rooms, a screen that changes, an armed zombie that walks into a laser, and a cannon
	// that only a shield stops.
	static void level1()
	{
		level(65);
		GameObject[] crates = { make("Crate", 12, 0.5f), make("Crate", 13, 0.5f) };
		add<ActivateObjects>(trigger("CratesTrigger", 10, 1, 4)).objectsToActivate = crates;
		GameObject monitor = make("Monitor", 18, 3);
		monitor.AddComponent<Renderer>();
		GameObject screen = make("Screen", 18, 3);
		ChangeTexture change = add<ChangeTexture>(screen);
		change.mesh = monitor;
		ActivateObject showScreen = add<ActivateObject>(trigger("ScreenTrigger", 16, 1, 4));
		showScreen.objectToActivate = screen;
		showScreen.destroyOnExit = true;
		showScreen.destroyTime = 0.2f;
		add<GamePad>(new GameObject("GamePad"));
		ArmedZombie zombie = enemy<ArmedZombie>(45, "ARMED_ZOM_WALK", "ARMED_ZOM_SHOOT");
		source(zombie.gameObject, "shootSound");
		// The muzzle is ahead of the model, turned so that its bullets' right points where the model faces.
		zombie.fire_position = make("fire_position", 0, 0, zombie.model.transform).transform;
		zombie.fire_position.localPosition = new Vector3(0, 1.3f, 0.4f);
		zombie.fire_position.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
		zombie.bullet = make("Bullet", 0, 0, prefabs);
		box(zombie.bullet, 0.3f, 0.3f, true);
		zombie.bullet.AddComponent<Bullet>();
		zombie.bullet.AddComponent<EnemyLaser>();
		add<Laser>(trigger("Laser", 40, 0.5f, 0.5f, 1));
		GameObject cannonTrigger = trigger("CannonTrigger", 55, 1, 4);
		GameObject cannon = make("Cannon", 55, 4, cannonTrigger.transform);
		source(cannon, "cannon");
		add<ShootBootGun>(cannonTrigger).cannon = cannon;
	}

	// A lift worked with the stick and buttons, a gun turret and the robot.
	static void level2()
	{
		level(75);
		GameObject lift = make("Lift", 10, 0);
		box(lift, 3, 0.2f, false, -0.1f);
		CElevator elevator = add<CElevator>(trigger("LiftTrigger", 10, 3, 2, 1));
		elevator.transform.parent = lift.transform;
		elevator.up = make("LiftUp", 10, 3).transform;
		elevator.down = make("LiftDown", 10, 0).transform;
		add<ArcadeStick>(new GameObject("ArcadeStick"));
		add<Buttons>(new GameObject("Buttons"));
		GameObject turret = make("BotGun", 30, 1.3f);
		box(turret, 1, 1, false);
		make("bot_Gun", 30, 1.3f, turret.transform);
		BotGun botGun = add<BotGun>(turret);
		botGun.life = 6;
		botGun.explosion = explosion("BotGunExplosion", 30, null);
		GameObject robot = make("Robot", 60, 0.01f);
		CharacterController body = robot.AddComponent<CharacterController>();
		body.center = new Vector3(0, 1.5f, 0);
		body.height = 3;
		body.radius = 0.8f;
		clips(robot, Robot.ANIM_WALK, Robot.ANIM_STAND, Robot.ANIM_ATTACK, Robot.ANIM_DIE);
		source(robot, "robot_walk", true, false);
		Robot boss = add<Robot>(robot);
		boss.life = 30;
		boss.explosion = explosion("Explosion", 60, robot.transform);
		add<RobotStart>(trigger("StartRange", 50, 10, 4, 0, robot.transform));
		RobotAttack attack = add<RobotAttack>(trigger("ShootRange", 57.5f, 3, 4, 0, robot.transform));
		attack.cannon1 = explosion("Cannon1", 59, robot.transform);
		attack.cannon2 = explosion("Cannon2", 61, robot.transform);
	}

	/// <summary>
	/// What every level has: a floor, the camera, the level music, the player, the orbs that the
	/// level's data counts, evenly along the way, and the portal at the end.
	/// </summary>
	static void level(float length)
	{
		prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		box(make("Floor", length / 2, -0.5f), length + 40, 1, false);
		GameObject camera = make("Main Camera", 0, 2);
		camera.transform.position = new Vector3(0, 2, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<PlayerCamera>();
		MusicHandler music = add<MusicHandler>(new GameObject("Music"));
		source(music.gameObject, "level_music", true, true);
		player(music);
		int orbs = new LevelData().getLevelbyId(Application.loadedLevel).getCollectibles();
		for (int i = 1; i <= orbs; i++)
		{
			add<Orb>(trigger("Orb", length * i / (orbs + 1), 0.5f, 0.5f, 1));
		}
		GameObject portal = trigger("Portal", length, 1, 4);
		source(portal, "victory");
		add<Portal>(portal).music = music;
	}

	// The player with its rig: the bones that Ragdoll and Weapons look up, the body that GameOver
	// paints, the shield, and the hand gun with its muzzle flash as the last child.
	static void player(MusicHandler music)
	{
		// The hand gun is made first, so that its script starts before MPlayer folds it away.
		GameObject handGun = make("gun", 0.3f, 1.3f);
		Gun gun = add<Gun>(handGun);
		make("flash", 0.5f, 1.3f, handGun.transform);
		GameObject rig = make("Player", 0, 0.01f);
		rig.AddComponent<Animation>();
		MPlayer player = add<MPlayer>(rig);
		CharacterController body = rig.GetComponent<CharacterController>();
		body.center = new Vector3(0, 0.9f, 0);
		body.height = 1.8f;
		body.radius = 0.3f;
		PlayerAnimator animator = rig.GetComponent<PlayerAnimator>();
		foreach (FieldInfo f in typeof(PlayerAnimator).GetFields().Where(f => f.FieldType == typeof(PlayerAnimation)))
		{
			bool once = f.Name == "JUMP_ANIMATION" || f.Name == "LAND_ANIMATION";
			f.SetValue(animator, new PlayerAnimation { animationClip = clip(f.Name, 0.2f, once ? WrapMode.Once : WrapMode.Loop) });
		}
		assets(rig.GetComponent<PlayerAudio>());
		assets(rig.GetComponent<GameOver>()).music = music;
		add<MobileControls>(rig);
		add<PlayerHUD>(rig);
		add<Test>(rig);
		Transform hip = make("Hip", 0, 0.9f, rig.transform).transform;
		Transform spine = make("Spine", 0, 1.2f, hip).transform;
		foreach (Transform bone in new[] { hip, spine })
		{
			bone.gameObject.AddComponent<Rigidbody>();
			box(bone.gameObject, 0.4f, 0.3f, false);
		}
		make("Gun", -0.2f, 1.2f, spine);
		Transform arm = make("Chest", 0, 1.4f, spine).transform;
		foreach (string bone in new[] { "R_Shoulder", "R_Upper_Arm", "R_Lower_Arm", "R_Hand" })
		{
			arm = make(bone, 0.3f, 1.3f, arm).transform;
		}
		handGun.transform.parent = arm;
		make("warr_body", 0, 0.9f, rig.transform).AddComponent<Renderer>();
		player.shield = make(MPlayer.SHIELD_NAME, 0.5f, 1, rig.transform);
		player.guns = new[] { gun };
	}

	static T enemy<T>(float x, params string[] animations) where T : Enemy
	{
		GameObject root = make(typeof(T).Name, x, 0.01f);
		CharacterController body = root.AddComponent<CharacterController>();
		body.center = new Vector3(0, 0.9f, 0);
		body.height = 1.8f;
		body.radius = 0.3f;
		GameObject model = make("model", x, 0.01f, root.transform);
		clips(model, animations);
		GameObject bone = make("bone", x, 0.2f, model.transform);
		bone.AddComponent<Rigidbody>();
		box(bone, 0.3f, 0.3f, false);
		T enemy = add<T>(root);
		enemy.model = model;
		enemy.bleedPoint = make("bleedPoint", x, 1.4f, root.transform).transform;
		enemy.blood = make("Blood", 0, 0, prefabs);
		return enemy;
	}

	// A hidden object with a sound, shown when something blows up or fires.
	static GameObject explosion(string name, float x, Transform parent)
	{
		GameObject explosion = make(name, x, 1.5f, parent);
		source(explosion, name);
		explosion.SetActive(false);
		return explosion;
	}

	static GameObject make(string name, float x, float y, Transform parent = null)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		made.transform.parent = parent;
		return made;
	}

	static GameObject trigger(string name, float x, float width, float height, float y = 0, Transform parent = null)
	{
		GameObject made = make(name, x, y, parent);
		box(made, width, height, true, height / 2);
		return made;
	}

	static void box(GameObject target, float width, float height, bool trigger, float centerY = 0)
	{
		BoxCollider box = target.AddComponent<BoxCollider>();
		box.center = new Vector3(0, centerY, 0);
		box.size = new Vector3(width, height, 2);
		box.isTrigger = trigger;
	}

	static AnimationClip clip(string name, float length, WrapMode wrapMode)
	{
		return new AnimationClip { name = name, length = length, wrapMode = wrapMode };
	}

	static void clips(GameObject target, params string[] names)
	{
		Animation animation = target.AddComponent<Animation>();
		foreach (string name in names)
		{
			animation.AddClip(clip(name, 1, WrapMode.Loop), name);
		}
	}

	static void source(GameObject target, string clipName, bool loop = false, bool playOnAwake = false)
	{
		AudioSource source = target.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clipName, length = loop ? 60 : 0.5f };
		source.loop = loop;
		source.playOnAwake = playOnAwake;
	}

	static T add<T>(GameObject target) where T : Component
	{
		return assets(target.AddComponent<T>());
	}

	// The textures and sounds that the editor would assign, as blank ones named after their class and field.
	static T assets<T>(T component)
	{
		foreach (FieldInfo f in component.GetType().GetFields().Where(f => f.GetValue(component) == null))
		{
			string name = component.GetType().Name + "." + f.Name;
			if (f.FieldType == typeof(Texture2D))
			{
				f.SetValue(component, new Texture2D(1, 1) { name = name });
			}
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(component, new AudioClip { name = name, length = 0.5f });
			}
		}
		return component;
	}
}
