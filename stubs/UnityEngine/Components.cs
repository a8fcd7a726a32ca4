// Stand-in for Unity's built-in components and assets the game uses: Camera with a real screen
// ray, sphere colliders and Physics.Raycast, Rigidbody and ParticleEmitter as plain holders (no
// physics simulation), AudioSource that prints what plays, AudioClip and Texture2D placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
		public Vector3 point;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// A ray from the camera through a screen point (pixels, origin bottom-left).
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			float aspect = Screen.width / (float)Screen.height;
			float nx = (position.x / Screen.width * 2 - 1) * tan * aspect;
			float ny = (position.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(nx, ny, 1));
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The nearest active object with a SphereCollider that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (GameObject go in Player.AllSceneObjects(true))
			{
				SphereCollider s = go.GetComponent<SphereCollider>();
				if (s == null) continue;
				Vector3 scale = go.transform.lossyScale;
				float r = s.radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Max(System.Math.Abs(scale.y), System.Math.Abs(scale.z)));
				Vector3 oc = ray.origin - go.transform.TransformPoint(s.center);
				float b = Vector3.Dot(oc, ray.direction);
				float c = Vector3.Dot(oc, oc) - r * r;
				float disc = b * b - c;
				if (disc < 0) continue;
				float t = -b - (float)System.Math.Sqrt(disc);
				if (t < 0) t = -b + (float)System.Math.Sqrt(disc);
				if (t < 0 || t > distance || (hit && t >= hitInfo.distance)) continue;
				hit = true;
				hitInfo.transform = go.transform;
				hitInfo.distance = t;
				hitInfo.point = ray.origin + ray.direction * t;
			}
			return hit;
		}
	}

	// No physics runs; the forces and torques given are kept.
	public class Rigidbody : Component
	{
		public bool isKinematic = true;
		public readonly List<Vector3> forces = new List<Vector3>();
		public readonly List<Vector3> torques = new List<Vector3>();

		public void AddForce(Vector3 force) { forces.Add(force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { torques.Add(torque); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Prints what plays and what stops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Player.Output.WriteLine("sound: " + (clip == null ? "none" : clip.name) + " plays" + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Player.Output.WriteLine("sound: " + (clip == null ? "none" : clip.name) + " stops");
			isPlaying = false;
		}
	}
}
