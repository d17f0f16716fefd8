// Stand-in for the Unity 3 engine (UnityEngine): sound, rendering, particles, text and GUI
// textures. They keep their state only: there is no sound device and nothing is drawn.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Color color = new Color(1, 1, 1, 1);

		internal Material() { }

		public Material(Material source)
		{
			renderQueue = source.renderQueue;
			color = source.color;
		}
	}

	/// One material slot, shared with the template it was cloned from until materials is read.
	public class Renderer : Component
	{
		Material[] m_Materials = { new Material() };
		bool m_Instanced;

		/// This renderer's own materials, copied from the shared ones on first use.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
					m_Materials = Array.ConvertAll(m_Materials, m => new Material(m));
				m_Instanced = true;
				return m_Materials;
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		/// Its rectangle on the screen, in pixels from the bottom left.
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			return screenPosition.x >= pixelInset.x && screenPosition.x <= pixelInset.x + pixelInset.width
				&& screenPosition.y >= pixelInset.y && screenPosition.y <= pixelInset.y + pixelInset.height;
		}
	}
}
