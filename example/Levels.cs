// Scene builders, one per level name the game loads: they make the objects a level holds in the
// editor and wire the public fields the scripts read. Art and sounds are blank placeholders named
// after their fields.
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		/// <summary>
		/// Maps each level name to its builder; Program.Main calls this before Player.Start, so the
		/// starting level, 0_splash unless the first argument names another, must be one of these
		/// seven.
		/// </summary>
		public static void Register()
		{
			Player.AddLevel("0_splash", Splash);
			Player.AddLevel("1_opening", Opening);
			Player.AddLevel("2_select", Select);
			Player.AddLevel("Programming", Programming);
			Player.AddLevel("FootbotsSM", FootbotsSM);
			Player.AddLevel("RC_4Button", RemoteControl);
			Player.AddLevel("Test_UIConnect", TestUIConnect);
		}

		/// <summary>
		/// The parent is set first and only then the local values, so x, y and z are in the
		/// parent's space, or world coordinates when the parent is null; rotation and scale are
		/// reset to identity and one.
		/// </summary>
		static GameObject Obj(string name, Transform parent, float x, float y, float z)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			return go;
		}

		static GameObject Obj(string name, Transform parent) { return Obj(name, parent, 0, 0, 0); }

		/// <summary>
		/// A blank 256 by 256 texture that differs from the others only by its name.
		/// </summary>
		static Texture2D Tex(string name)
		{
			Texture2D t = new Texture2D(256, 256);
			t.name = name;
			return t;
		}

		/// <summary>
		/// Names follow name[i]: Texs("mRedInfoTexture", 6) gives mRedInfoTexture[0] up to
		/// mRedInfoTexture[5], and a count of zero gives an empty array.
		/// </summary>
		static Texture2D[] Texs(string name, int count)
		{
			Texture2D[] list = new Texture2D[count];
			for (int i = 0; i < count; i++) list[i] = Tex(name + "[" + i + "]");
			return list;
		}

		static GUISkin[] Skins(string name, int count)
		{
			GUISkin[] list = new GUISkin[count];
			for (int i = 0; i < count; i++) list[i] = new GUISkin(name + "[" + i + "]");
			return list;
		}

		static void Splash()
		{
			Art(Obj("UI_Splash", null).AddComponent<UI_Splash>());
		}

		// The music player that the opening starts and that lives on through every level.
		static void Music()
		{
			GameObject go = Obj("MusicControl", null);
			// Both audio sources sit on the same object: the first one added becomes sourceBGM and
			// the second sourceSE.
			MusicControl music = go.AddComponent<MusicControl>();
			music.sourceBGM = go.AddComponent<AudioSource>();
			music.sourceSE = go.AddComponent<AudioSource>();
			music.resBGM = new AudioClip[] { new AudioClip("resBGM.MAIN") };
			// Enum.GetNames lists the names in order of their values, so resSE[i] holds the clip
			// for the i-th value, named resSE. followed by that enum name.
			string[] se = System.Enum.GetNames(typeof(MusicControl.eSE));
			music.resSE = new AudioClip[se.Length];
			for (int i = 0; i < se.Length; i++) music.resSE[i] = new AudioClip("resSE." + se[i]);
		}

		static Transform Emitter(string name, Transform parent)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<ParticleEmitter>();
			return go.transform;
		}

		static void Opening()
		{
			Music();
			Art(Obj("UI_Opening", null).AddComponent<UI_Opening>());

			opening o = Obj("Opening", null).AddComponent<opening>();
			o.eye = Obj("eye", null, 0, 2, -10).transform;
			o.eye.gameObject.AddComponent<Camera>();
			o.elephant = Obj("elephant", null, 0, 1, -6).transform;
			o.ball = Obj("ball", null, 0, 0, 2).transform;
			o.finalParticle = Emitter("finalParticle", null);

			// The robot and its Flag child each get a Rigidbody; deactivating the robot afterwards
			// leaves the whole group inactive in the hierarchy as the level starts.
			GameObject robot = Obj("smallRobot", null, 0, 0, 5);
			robot.AddComponent<Rigidbody>();
			Obj("Flag", robot.transform, 0, 1, 0).AddComponent<Rigidbody>();
			robot.SetActive(false);
			o.smallRobot = robot.transform;

			o.firePoint = Obj("firePoint", null, 0, 0, -3).transform;
			Emitter("InnerCore", o.firePoint);
			Emitter("OuterCore", o.firePoint);

			// The laser follows the same pattern: its emitters are children of movingPower, so
			// deactivating it leaves them inactive too.
			GameObject laser = Obj("movingPower", null, 0, 0, -3);
			laser.AddComponent<Rigidbody>();
			Emitter("HelixBase", laser.transform);
			Emitter("AcidFlash", laser.transform);
			laser.SetActive(false);
			o.movingPower = laser.transform;

			o.robotExpoPoint = Obj("robotExpoPoint", null, 0, 0, 5).transform;
			string[] parts = { "head", "body", "leftArm", "rightArm", "leftLeg", "rightLeg" };
			for (int i = 0; i < parts.Length; i++)
			{
				// Each part is offset by i*0.2-0.5 in x and i*0.1 in y, so head sits at (-0.5, 0)
				// and rightLeg at (0.5, 0.5) under robotExpoPoint.
				Obj(parts[i], o.robotExpoPoint, i * 0.2f - 0.5f, i * 0.1f, 0).AddComponent<Rigidbody>();
			}

			// Nineteen segments, one a state; the laser state (3) and the assembly state (12) need
			// periods longer than the 3 s and 3.5 s their code waits for.
			o.timePeriod = new float[] { 1, 1, 1, 4, 2, 1, 1, 3, 1, 1, 1, 1, 4, 1, 1, 1, 1, 3, 1 };
			o.targets = new Transform[20];
			for (int i = 0; i < o.targets.Length; i++)
			{
				// x cycles from -2 to 2 with i % 5, y falls from 2 to 1.05 and z rises from -10 to
				// -4.3; for example, target 7 sits at (0, 1.65, -7.9). The yaw runs from -45 to 50
				// degrees in 5 degree steps.
				Transform t = Obj("target" + i, null, (i % 5) - 2, 2 - i * 0.05f, -10 + i * 0.3f).transform;
				t.rotation = Quaternion.Euler(0, i * 5 - 45, 0);
				o.targets[i] = t;
			}
		}

		static void Select()
		{
			// Select builds its own music player as Opening does, so this level has one even when
			// a run starts at 2_select.
			Music();

			// Art fills only single Texture2D and GUISkin fields, so the array fields below are
			// set by hand with Texs and Skins.
			UI_Select select = Art(Obj("UI_Select", null).AddComponent<UI_Select>());
			GameObject cam = Obj("Main Camera", null, 0, 0, -10);
			select.mainCam = cam.AddComponent<Camera>();
			select.mOrg = Obj("mOrg", null, 0, 0, -10).transform;
			select.mAnimal = Obj("mAnimal", null, -3, 0, -4).transform;
			select.mTech = Obj("mTech", null, 3, 0, -4).transform;

			string[] planets = { "planet_natural", "planet_tech" };
			for (int i = 0; i < planets.Length; i++)
			{
				// planet_natural at x -3 and planet_tech at x 3 line up with mAnimal and mTech,
				// which also sit at -3 and 3.
				GameObject planet = Obj(planets[i], null, i == 0 ? -3 : 3, 0, 0);
				planet.AddComponent<SphereCollider>().radius = 1.5f;
				planet.AddComponent<UtilRotate>();
			}

			select.mAnimalBG = Obj("mAnimalBG", null).transform;
			select.mAnimalBG.gameObject.SetActive(false);
			select.mTechBG = Obj("mTechBG", null).transform;
			select.mTechBG.gameObject.SetActive(false);
			select.mBots = new Transform[6];
			for (int i = 0; i < 6; i++)
			{
				// i / 3 picks the side and i % 3 the slot: bots 0-2 are bot0_0 to bot0_2 at x -3,
				// and bots 3-5 are bot1_0 to bot1_2 at x 3; all of them start inactive.
				select.mBots[i] = Obj("bot" + (i / 3) + "_" + (i % 3), null, i < 3 ? -3 : 3, 0, -1).transform;
				select.mBots[i].gameObject.SetActive(false);
			}

			select.mRedInfoTexture = Texs("mRedInfoTexture", 6);
			select.mBlueInfoTexture = Texs("mBlueInfoTexture", 6);
			select.mInfoButtonSkin = Skins("mInfoButtonSkin", 4);
			select.mRedMenuTexture = Texs("mRedMenuTexture", 5);
			select.mRedMenuButtonSkin = Skins("mRedMenuButtonSkin", 5);
			select.mRedMenuBLEAnimation = Texs("mRedMenuBLEAnimation", 4);
			select.mBlueMenuTexture = Texs("mBlueMenuTexture", 5);
			select.mBlueMenuButtonSkin = Skins("mBlueMenuButtonSkin", 5);
			select.mBlueMenuBLEAnimation = Texs("mBlueMenuBLEAnimation", 4);
			select.mSettingAutoOptionOn = Texs("mSettingAutoOptionOn", 3);
			select.mSettingAutoOptionSkin = Skins("mSettingAutoOptionSkin", 3);
			select.mSettingJoystickOptionOn = Texs("mSettingJoystickOptionOn", 2);
			select.mSettingJoystickOptionSkin = Skins("mSettingJoystickOptionSkin", 2);
		}

		// Every public texture and skin field of the component gets a blank placeholder named after
		// the field.
		static T Art<T>(T component) where T : Component
		{
			foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
			{
				if (f.FieldType == typeof(Texture2D)) f.SetValue(component, Tex(f.Name));
				else if (f.FieldType == typeof(GUISkin)) f.SetValue(component, new GUISkin(f.Name));
			}
			return component;
		}

		static void FootbotsSM()
		{
			Art(Obj("RC_Solo_3Button", null).AddComponent<RC_Solo_3Button>());
		}

		/// <summary>
		/// RemoteControl and TestUIConnect both use this, so each gets an RC_4Button with the same
		/// placeholder art.
		/// </summary>
		static RC_4Button FourButton(GameObject go)
		{
			return Art(go.AddComponent<RC_4Button>());
		}

		static void RemoteControl()
		{
			FourButton(Obj("RC_4Button", null));
		}

		// The connect test screen, with the remote control on an inactive object that its CH
		// button switches to.
		static void TestUIConnect()
		{
			Test_UIConnect test = Obj("Test_UIConnect", null).AddComponent<Test_UIConnect>();
			GameObject controller = Obj("Controller", null);
			// The component is added while the object is still active; the object is deactivated
			// only after the test screen holds both the script and its transform.
			test.ui_script = FourButton(controller);
			test.ui_controller = controller.transform;
			controller.SetActive(false);
		}
	}
}
