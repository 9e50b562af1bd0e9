/*
 * Runs a shake-to-answer ball app across three scene behaviours: Splash shows a logo for one
 * second and then loads the next scene, MultiLang lets the player pick a language stored under the
 * "lang" PlayerPrefs key, and BollScript drives the main screen. BollScript low-pass filters the
 * accelerometer every frame to detect a shake, then picks a random answer index. That index,
 * together with setLang, selects the drawn text, the background colour and an optional voice clip.
 * Tapping the ball sets the index to 20 instead, which draws text entry 20 on a black background.
 */
using System;
using UnityEngine;

[Serializable]
public class BollScript : MonoBehaviour
{
	public Texture2D ballTexture;
	public Texture2D[] textTextureENG;
	public Texture2D[] textTextureRUS;
	public Texture2D langTexture;
	public AudioClip soundToTap;
	public AudioClip soundToShake;
	/// <summary>
	/// Values 0–19 are answers and 20 marks the state after a tap, so both text arrays need 21
	/// entries while the voice arrays are only indexed with 0–19.
	/// </summary>
	public int setTextNumber;
	/// <summary>
	/// 1 selects the Russian arrays and 2 the English ones.
	/// </summary>
	public int setLang;
	public GameObject background;
	public Color blueColor;
	public Color greenColor;
	public Color orangeColor;
	public Color redColor;
	/// <summary>
	/// tap and shake stop TapIt and ShakeEvent from being restarted while one is still running;
	/// shake also hides the text and forces the black background.
	/// </summary>
	private bool tap;
	private bool shake;
	private bool voiceOn = true;
	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	public float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 2.0f;
	private float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	public AudioClip[] engVoice;
	public AudioClip[] rusVoice;
	public Texture2D[] voiceButtonTexture;
	private Texture2D voiceButtonTextureRender;

	public BollScript()
	{
		// With the default values the factor is (1/60) / 1 ≈ 0.0167, so each frame the filtered
		// value moves about 1.7% of the way toward the new reading.
		lowPassFilterFactor = this.accelerometerUpdateInterval / this.lowPassKernelWidthInSeconds;
	}
	
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(0, 0, Screen.width, 70), string.Empty);
		if (GUI.Button(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 250, 500, 500), ballTexture, GUIStyle.none) && !this.tap)
		{
			StartCoroutine(this.TapIt());
		}
		// Nothing is drawn while shaking, or if setLang is neither 1 nor 2.
		if (!this.shake && this.setLang == 2)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 90, 200, 200), this.textTextureENG[this.setTextNumber]);
		}
		if (!this.shake && this.setLang == 1)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 90, 200, 200), this.textTextureRUS[this.setTextNumber]);
		}
		if (GUI.Button(new Rect(0, 10, 130, 130), this.langTexture, GUIStyle.none))
		{
			AudioSource.PlayClipAtPoint(this.soundToTap, this.gameObject.transform.position);
			// Any value other than 1 becomes 1; the new choice is kept in setLang only and not
			// written to PlayerPrefs here.
			if (this.setLang == 1)
			{
				this.setLang = 2;
			}
			else
			{
				this.setLang = 1;
			}
		}
		if (GUI.Button(new Rect(Screen.width - 130, 10, 130, 130), this.voiceButtonTextureRender, GUIStyle.none))
		{
			AudioSource.PlayClipAtPoint(this.soundToTap, this.gameObject.transform.position);
			// Texture 0 shows the muted state and texture 1 the active one; texture 2 is used for
			// the button below.
			if (this.voiceOn)
			{
				this.voiceOn = false;
				this.voiceButtonTextureRender = this.voiceButtonTexture[0];
			}
			else
			{
				this.voiceOn = true;
				this.voiceButtonTextureRender = this.voiceButtonTexture[1];
			}
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 130, 0, 260, 100), this.voiceButtonTexture[2], GUIStyle.none))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.MelteTia.MagicBall");
		}
	}
	
	public virtual System.Collections.IEnumerator TapIt()
	{
		this.tap = true;
		this.setTextNumber = 20;
		AudioSource.PlayClipAtPoint(this.soundToTap, this.gameObject.transform.position);
		// The tap lock is released 0.2 seconds before the tap sound finishes.
		yield return new WaitForSeconds(this.soundToTap.length - 0.2f);
		this.tap = false;
	}
	
	public virtual System.Collections.IEnumerator ShakeEvent()
	{
		this.shake = true;
		// The integer overload excludes the maximum, so the result is 0–19 and never the post-tap
		// value 20.
		this.setTextNumber = UnityEngine.Random.Range(0, 20);
		AudioSource.PlayClipAtPoint(this.soundToShake, this.gameObject.transform.position);
		Handheld.Vibrate();
		// VoicePlay reads setTextNumber and setLang after this one-second wait, so it uses their
		// values at that moment.
		yield return new WaitForSeconds(1f);
		this.VoicePlay();
		this.shake = false;
	}
	
	public virtual void Start()
	{
		// Squared because Update compares it with sqrMagnitude: the default 2 becomes 4, so a
		// shake fires once the deviation's length reaches 2.
		this.shakeDetectionThreshold *= this.shakeDetectionThreshold;
		this.lowPassValue = Input.acceleration;
		// GetInt yields 0 for a missing key, which the check below then replaces from the system
		// language.
		this.setLang = PlayerPrefs.GetInt("lang");
		if (!PlayerPrefs.HasKey("lang"))
		{
			this.SystemLangSet();
		}
		this.voiceButtonTextureRender = this.voiceButtonTexture[1];
	}
	
	public virtual void Update()
	{
		this.acceleration = Input.acceleration;
		this.lowPassValue = Vector3.Lerp(this.lowPassValue, this.acceleration, this.lowPassFilterFactor);
		// The raw reading minus its slow average: a sudden jolt makes this large, while a steady
		// tilt decays toward zero.
		this.deltaAcceleration = (this.acceleration - this.lowPassValue);
		if (!(this.deltaAcceleration.sqrMagnitude < this.shakeDetectionThreshold) && !this.shake)
		{
			StartCoroutine(this.ShakeEvent());
		}
		this.ColorSet();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public virtual void ColorSet()
	{
		if (!this.shake)
		{
			// Each block of five indices maps to one colour, e.g. 7 gives green and 20 gives
			// black.
			if (this.setTextNumber >= 0 && this.setTextNumber <= 4)
			{
				this.background.renderer.material.color = this.blueColor;
			}
			if (this.setTextNumber >= 5 && this.setTextNumber <= 9)
			{
				this.background.renderer.material.color = this.greenColor;
			}
			if (this.setTextNumber >= 10 && this.setTextNumber <= 14)
			{
				this.background.renderer.material.color = this.orangeColor;
			}
			if (this.setTextNumber >= 15 && this.setTextNumber <= 19)
			{
				this.background.renderer.material.color = this.redColor;
			}
			if (this.setTextNumber == 20)
			{
				this.background.renderer.material.color = Color.black;
			}
		}
		else
		{
			this.background.renderer.material.color = Color.black;
		}
	}
	
	public virtual void SystemLangSet()
	{
		if (Application.systemLanguage != SystemLanguage.Russian)
		{
			this.setLang = 2;
		}
		else
		{
			this.setLang = 1;
		}
	}
	
	public virtual void VoicePlay()
	{
		if (this.voiceOn)
		{
			if (this.setLang == 2)
			{
				AudioSource.PlayClipAtPoint(this.engVoice[this.setTextNumber], this.transform.position);
			}
			else
			{
				AudioSource.PlayClipAtPoint(this.rusVoice[this.setTextNumber], this.transform.position);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}

[Serializable]
public class MultiLang : MonoBehaviour
{
	public Texture2D[] langTexture;

	public MultiLang()
	{
	}
	
	public virtual void Start()
	{
		// The picker is skipped when a language is already stored and "Back" is not 1.
		if (PlayerPrefs.HasKey("lang") && PlayerPrefs.GetInt("Back") != 1)
		{
			Application.LoadLevel("1scen");
		}
	}
	
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 200, 200, 200), this.langTexture[0], GUIStyle.none))
		{
			// Saving "lang" and clearing "Back" means later launches skip this screen.
			PlayerPrefs.SetInt("lang", 1);
			PlayerPrefs.SetInt("Back", 0);
			Application.LoadLevel("1scen");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 200), this.langTexture[1], GUIStyle.none))
		{
			PlayerPrefs.SetInt("lang", 2);
			PlayerPrefs.SetInt("Back", 0);
			Application.LoadLevel("1scen");
		}
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public virtual void Main()
	{
	}
}

[Serializable]
public class Splash : MonoBehaviour
{
	public Texture2D Logo;

	public Splash()
	{
	}
	
	public virtual void Start()
	{
		this.StartCoroutine(this.Load());
	}
	
	public virtual System.Collections.IEnumerator Load()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("1Scen");
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 250, Screen.height / 2 - 175, 500, 350), this.Logo);
	}
	
	public virtual void Main()
	{
	}
}
