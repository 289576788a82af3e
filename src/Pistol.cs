/*
 * Runs one gun's firing, reloading, aiming and recoil each frame, driven by flags that the public
 * button methods set. Update first moves the pistol model toward its recoil, aim or rest points.
 * It then handles a manual reload, refreshes the ammo label and fires at most once per TimerFire
 * while the trigger is held. After that it refills an empty clip on its own and clicks when no
 * ammo is left. Every countdown follows one pattern: subtract deltaTime, clamp at zero, act when
 * it is exactly zero, then rearm.
 */
using UnityEngine;

/// <summary>
/// Drives one gun from UI flags: Fire/StopFire hold triggerHeld, Reload/StopReload hold reloadHeld,
/// Aim toggles aiming. ammoNow is the clip, ammo the reserve, ammoMax the clip size.
/// </summary>
public class Pistol : MonoBehaviour {

	public GameObject FirePrefab;
	public Transform FirePoint;
	public Transform FirePoint2;
	public AudioClip FireSound;
	public AudioClip reload;
	public AudioClip empty;
	public GameObject bullet;
	public AudioSource source;
	/// <summary>
	/// play is true when the next trigger frame may shoot; it goes false after a shot until
	/// TimerDown runs out.
	/// </summary>
	bool play = true;
	bool soundReady = true;
	/// <summary>
	/// Seconds between shots while the trigger is held; TimerDown counts it down.
	/// </summary>
	public float TimerFire;
	private float TimerDown;
	private bool triggerHeld;
	private bool reloadHeld;
	private bool aiming;
	public GameObject Sled;
	public int ammo;
	public int ammoMax;
	public int ammoNow;
	private int i;
	public UnityEngine.UI.Text textAmmoNow;
	public float TimerReload;
	private float ReloadTimerDown;
	/// <summary>
	/// Tdown paces the reload sound on an empty clip, TdownE the empty click, and TdownF the length
	/// of the recoil.
	/// </summary>
	private float Tdown;
	private float TdownE;
	private float TdownF;
	private bool fire;
	private bool emp;
	private bool reloading;
	private bool AIM;
	private bool Feedback;
	public GameObject aim;
	public GameObject pistol;
	public Transform aimStart;
	public Transform aimEnd;
	public float smooth;
	public float FeedbackSmooth;
	public Transform feedbackStart;
	public Transform feedbackEnd;
	public bool scope;
	public GameObject imgScope;
	public Camera fpscamera;
	/// <summary>
	/// Remembers the normal muzzle so that leaving the scope can restore it after AimMLG swaps in
	/// FirePoint2.
	/// </summary>
	Transform defaultFirePoint;
	bool _fire = true;
	/// <summary>
	/// _fire is cleared for the whole of a manual reload so no shot can be taken during it;
	/// flagScope stops the scope switch being scheduled again once it has been applied.
	/// </summary>
	bool flagScope = true;
	// Use this for initialization
	void Start () {
		TimerDown = TimerFire;
		play = true;
		ReloadTimerDown = TimerReload;
		Tdown = 0.4f;
		TdownE = 0.3f;
		TdownF = 0.2f;
		play = true;
		// The rest points are moved onto the pistol's starting position, so recoil and leaving aim
		// both return it here.
		aimStart.transform.position = pistol.transform.position;
		feedbackStart.transform.position = pistol.transform.position;
		// The reserve is scaled by the bought ammo level, truncated to int: 30 rounds at level 2
		// gives 60, and with no stored level GetFloat returns 0, so the reserve becomes 0.
		ammo *= (int)PlayerPrefs.GetFloat ("ammoLevel");
		aim.active = true;
		defaultFirePoint = FirePoint;
	}

	public void Fire(){
		triggerHeld = true;
	}
	public void StopFire(){
		triggerHeld = false;
	}
	public void Reload(){
		reloadHeld = true;
	}
	public void StopReload(){
		reloadHeld = false;
	}
	public void Aim(){
		if (aiming) {
			aiming = false;
		} else {
			aiming = true;
		}
	}

	void Update () {
		//fix feedback
		if (Feedback) {
			// Recoil keeps pulling toward feedbackEnd for 0.2 s and then rearms; the else branch
			// eases the model back.
			pistol.transform.position = Vector3.Lerp (pistol.transform.position, feedbackEnd.transform.position, Time.deltaTime * FeedbackSmooth);
			if (TdownF > 0) {
				TdownF -= Time.deltaTime;
			}
			// The clamp makes the exact-zero test reachable, since a subtraction usually
			// overshoots below zero.
			if (TdownF < 0) {
				TdownF = 0;
			}
			if (TdownF == 0) {
				Feedback = false;
				TdownF = 0.2f;
			}
		} else {
			pistol.transform.position = Vector3.Lerp (pistol.transform.position, feedbackStart.transform.position, Time.deltaTime * FeedbackSmooth);
		}
		//aim
		if (aiming) {
			pistol.transform.position = Vector3.Lerp (pistol.transform.position, aimEnd.transform.position, Time.deltaTime * smooth);
			AIM = true;
			aim.active = false;
			// Zeroing WeaponSmouth.smooth freezes the sway while aiming; 3 is restored when aiming
			// ends.
			GetComponent<WeaponSmouth> ().smooth = 0;
			if (flagScope && scope) {
				// This is scheduled again on each aiming frame until AimMLG runs and clears
				// flagScope, so the zoom arrives about 0.5 s after aiming starts.
				Invoke ("AimMLG", 0.5f);
			}
		} else {
			if (AIM) {
				// AIM is cleared at once, so this pull toward aimStart lasts a single frame; the
				// feedback lerp above keeps easing the model back after that.
				pistol.transform.position = Vector3.Lerp (pistol.transform.position, aimStart.transform.position, Time.deltaTime * smooth);
				AIM = false;
				aim.active = true;
				GetComponent<WeaponSmouth> ().smooth = 3;
			}
			// Every frame spent out of aim resets the scope camera and the muzzle.
			if (scope) {
				imgScope.active = false;
				fpscamera.fov = 60;
				fpscamera.nearClipPlane = 0.09f;
				FirePoint = defaultFirePoint;
				flagScope = true;
			}
		}

		// Holding reload with reserve left starts a reload, which then runs to the end even if the
		// button is let go.
		if (reloadHeld && ammo > 0) {
			reloading = true;
			_fire = false;
		}
		if (reloading) {
			Sound ();
			if (ReloadTimerDown > 0) {
				ReloadTimerDown -= Time.deltaTime;
			}
			if (ReloadTimerDown < 0) {
				ReloadTimerDown = 0;
			}
			if (ReloadTimerDown == 0) {
				ReloadTimerDown = TimerReload;
				if (!soundReady) {
					soundReady = true;
				}
				// Tops up only the missing rounds: a clip of 2 out of 7 with 10 in reserve becomes
				// 7 and 5.
				Reload (ammoMax - ammoNow);
				reloading = false;
				_fire = true;
			}
		}


		// The label reads clip/reserve, for example 7/23.
		textAmmoNow.text = ammoNow.ToString () + "/" + ammo.ToString ();



		if (ammoNow != 0) {
			fire = true;
		} else {
			fire = false;
		}

		// fire needs rounds in the clip, and _fire needs no reload in progress.
		if (fire && _fire) {
			if (triggerHeld == true) {
				// The shot happens on the frame play is true, and that same frame then starts the
				// cooldown below.
				if (play) {
					Instantiate (bullet, FirePoint.position, FirePoint.rotation);
					source.PlayOneShot (FireSound);
					Instantiate (FirePrefab, FirePoint.position, FirePoint.rotation);
					ammoNow -= 1;
					Feedback = true;
					play = false;
				}
				if (!play) {
					if (TimerDown > 0) {
						TimerDown -= Time.deltaTime;
					}
					if (TimerDown < 0) {
						TimerDown = 0;
					}
					if (TimerDown == 0) {
						play = true;
						TimerDown = TimerFire;
						// After a cooldown ends, the empty-clip reload sound waits 0.1 s instead
						// of its 0.4 s starting value.
						Tdown = 0.1f;
					}
				}
			} else {
				// Releasing the trigger rearms at once, so tapping can fire faster than TimerFire.
				play = true;
				TimerDown = TimerFire;
			}
		} 

		// An empty clip reloads by itself after TimerReload while reserve remains and no manual
		// reload runs, asking for a full ammoMax; a part-filled clip can't reach this branch.
		if (ammoNow == 0 && ammo > 0 && !reloading) {
			if (Tdown > 0) {
				Tdown -= Time.deltaTime;
			}
			if (Tdown < 0) {
				Tdown = 0;
			}
			if (Tdown == 0) {
				Sound ();
				Tdown = 0.4f;
			}
			if (ReloadTimerDown > 0) {
				ReloadTimerDown -= Time.deltaTime;
			}
			if (ReloadTimerDown < 0) {
				ReloadTimerDown = 0;
			}
			if (ReloadTimerDown == 0) {
				ReloadTimerDown = TimerReload;
				if (!soundReady) {
					soundReady = true;
				}
				Reload (ammoMax);
			}
		}

		// With clip and reserve both empty, holding the trigger clicks after 0.3 s and then every
		// 0.1 s.
		if (ammo == 0 && ammoNow == 0 && triggerHeld) {
			if (TdownE > 0) {
				TdownE -= Time.deltaTime;
			}
			if (TdownE < 0) {
				TdownE = 0;
			}
			if (TdownE == 0) {
				source.PlayOneShot (empty); 
				TdownE = 0.1f;
			}
		}
	}

	/// <summary>
	/// Moves up to a rounds from reserve to clip one at a time, stopping when the reserve runs out:
	/// a = 7 with 3 in reserve moves 3.
	/// </summary>
	void Reload(int a){
		for (i = 0; i < a; i++) {
			if (ammo > 0) {
				ammo -= 1;
				ammoNow += 1;
			}
		}
	}

	/// <summary>
	/// Zooms in: the scope image turns on, field of view becomes 5, near plane 3, and shots leave
	/// from FirePoint2 until aiming ends.
	/// </summary>
	void AimMLG(){
		if (scope) {
			imgScope.active = true;
			fpscamera.fov = 5;
			fpscamera.nearClipPlane = 3f;
			FirePoint = FirePoint2;
			flagScope = false;
		}
	}
		
	/// <summary>
	/// soundReady lets the reload sound play once per reload; it is set again when a reload completes.
	/// </summary>
	void Sound(){
		if (soundReady) {
			source.PlayOneShot (reload);
			soundReady = false;
		}
	}
		
}
