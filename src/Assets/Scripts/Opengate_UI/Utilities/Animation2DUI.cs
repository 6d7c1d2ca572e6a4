/*
 * Plays a flip-book animation on a UI Image by swapping sprites from frames. Play schedules
 * PlayAnimation with InvokeRepeating, after startIn seconds and then every speed seconds. Each
 * tick changes id, and the id setter assigns the matching sprite. Forward mode stops or wraps at
 * the last frame. Reverse mode runs up to the last frame and back down to 0, and repeats only when
 * looping. Pause only makes ticks do nothing, so the repeating invoke keeps running and Resume
 * continues on the next tick.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class Animation2DUI : MonoBehaviour
{

	[Header("General Settings")]
	public string animationName;

	[Tooltip("Speed of changing frames (in seconds).")]
	[Range(0.01f, 1f)]
	public float speed = 0.08f;

	[Header("Settings Properties")]
	[Tooltip("Start animating in (in seconds).")]
	[Range(0f, 1000f)]
	public float startIn = 0f;

	[Header("Autostart Settings")]
	[Tooltip("Start animation automatically on startup, no need calling from an external code.")]
	public bool automaticallyStart = false;
	[Tooltip("Loop of animation, if this is checked then sprite will be animated forever.")]
	public bool autoStartLoop;
	[Tooltip("Reversion of animation, if this is checked then sprite will reverse animation when it's dope first loop")]
	public bool autoStartReverse;

	[Header("Frames & Resources")]
	[Tooltip("Frames to switch in specific time interval.")]
	public Sprite[] frames;

	[HideInInspector] 
	public bool isPlaying;
	private Image imageRenderer;
	private ushort _id;
	private bool reversing;
	private bool loop;
	private bool paused;
	/// <summary>
	/// Play always overwrites this from its argument, so the initial true only matters if
	/// PlayAnimation runs before any Play.
	/// </summary>
	private bool reverse = true;

	public ushort id
	{
		get
		{
			return _id;
		}
		set
		{
			_id = value;
			// Ids outside the frames array store the value but keep the current sprite, and no
			// sprite is set before Start has fetched the Image.
			if (imageRenderer != null && _id >= 0 && _id < frames.Length)
			{
				imageRenderer.sprite = frames[id];
			}
		}
	}

	void Start()
	{
		imageRenderer = GetComponent<Image>();
		if (automaticallyStart)
		{
			Play(autoStartReverse, autoStartLoop);
		}
	}

	void PlayAnimation()
	{
		if (!paused)
		{
			isPlaying = true;
			if (reverse)
			{
				// Ping-pong with three frames starting at 0: ticks give 1, 2, then a tick that
				// only turns on reversing, then 1, 0, and then a tick at 0 that either stops
				// playback or starts climbing again.
				if (reversing)
				{
					if (id > 0)
					{
						id--;
					}
					else
					{
						reversing = false;
						if (!loop)
						{
							isPlaying = false;
							CancelInvoke("PlayAnimation");
						}
					}
				}
				else
				{
					if (id < frames.Length - 1)
					{
						id++;
					}
					else
					{
						reversing = true;
					}
				}
			}
			else
			{
				if (id < frames.Length - 1)
				{
					id++;
				}
				else if (loop)
				{
					id = 0;
				}
				else
				{
					isPlaying = false;
					CancelInvoke("PlayAnimation");
				}
			}
		}
		else
		{
			// A paused tick only clears isPlaying; the frame index and direction stay as they
			// were.
			isPlaying = false;
		}
	}

	public void Play(bool reverse = false, bool loop = false, bool restart = false)
	{
		paused = false;
		this.reverse = reverse;
		this.loop = loop;
		// Cancelling first stops a second repeating invoke from running alongside the old one.
		if (IsInvoking("PlayAnimation"))
		{
			CancelInvoke("PlayAnimation");
		}
		// Without restart, playback continues from the current frame, and the reversing flag keeps
		// its value from the previous run.
		if (restart)
		{
			id = 0;
		}
		// The method is scheduled by its name string, so renaming PlayAnimation stops the
		// animation without a compile error.
		InvokeRepeating("PlayAnimation", startIn, speed);
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

}
