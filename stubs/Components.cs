// Stand-in for Unity's built-in components and assets (Renderer, Material, Animation, AudioClip, AudioSource,
// Camera, GUIText, GUITexture, Texture2D): plain data, no drawing and no sound. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, float> mFloats = new Dictionary<string, float>();

		public void SetFloat(string _name, float _value) { mFloats[_name] = _value; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Renderer : Component
	{
		public Material[] materials { get; set; } = new Material[] { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	// A clip has no art: it plays for a short fixed time and then stops.
	public class Animation : Behaviour
	{
		public const float clipLength = 0.2f;
		string mClip;
		float mStart;
		List<string> mQueue = new List<string>();

		public void Play(string _name)
		{
			mClip = _name;
			mStart = Time.time;
			mQueue.Clear();
		}

		public void PlayQueued(string _name) { mQueue.Add(_name); }

		public bool IsPlaying(string _name)
		{
			while (mClip != null && Time.time - mStart >= clipLength && mQueue.Count > 0)
			{
				mStart += clipLength;
				mClip = mQueue[0];
				mQueue.RemoveAt(0);
			}
			return mClip == _name && Time.time - mStart < clipLength;
		}
	}

	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	// Playing lasts the clip's length.
	public class AudioSource : Behaviour
	{
		float mStart;
		float mTime;
		bool mPlaying;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float time { get { return mPlaying ? Time.time - mStart : mTime; } }
		public bool isPlaying { get { return mPlaying && clip != null && time < clip.length; } }

		public void Play()
		{
			mStart = Time.time;
			mPlaying = true;
		}

		public void Pause()
		{
			mTime = time;
			mPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
	}

	// Unity's legacy GUI text element, as plain data.
	public class GUIText : Behaviour
	{
		public string text { get; set; }
		public Color color { get; set; }
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; } = TextAnchor.MiddleCenter;
		public TextAlignment alignment { get; set; } = TextAlignment.Center;
		public Vector2 pixelOffset { get; set; }
	}

	// Unity's legacy GUI picture element, as plain data.
	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
