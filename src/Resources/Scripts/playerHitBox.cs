/*
 * Tracks the player's health in the shared GGF state. Tagged collisions start hurt coroutines, and
 * GGF.PlayerHurt plus the fading flag act as a cooldown that blocks further damage until it ends.
 * When health reaches 0, playerDied runs once, guarded by GGF.dying, then opens menu 4 and pauses
 * the game. Invulnerable starts a five-second window that Update counts down. OnGUI draws the
 * hearts, boss hearts, and the hurt and death overlays, using the falpha value animated by Fade.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerHitBox : MonoBehaviour{
	public Transform pobj;
	public bool invincible;
	public AudioClip phitSfx3;
	public AudioClip phitSfx2;
	public AudioClip phitSfx1;
	public AudioClip instandDeathSfx;
	public AudioClip deathSfx;
	private bool fading;
	public GameObject MainCam;
	public Texture aTexture;
	private int TexSize;
	public Texture hpheart;
	public Texture hpblack;
	public Texture clipT;
	public Texture hurtOverlay;
	public Texture blackOverlay;
	private int hurtOnce;
	private float falpha;
	private bool ffading;
	public Texture enemyHearts;
	public Texture probe_underlay;
	public bool probe;
	public AudioClip altSfx;
	public bool triggerit;
	public float timer;
	public float tx;
	
	/// <summary>
	/// Follows the same pattern as the cutscene fade, but uses the falpha and ffading fields.
	/// Repeated calls made during a fade, such as those from OnGUI, are ignored.
	/// </summary>
	public virtual IEnumerator Fade (float fadeTime, bool fin, bool hold){
		if (ffading){
			yield break;
		}
		else{
			ffading = true;
			float t = 0;
			while (t < 1.0F){
				t += Time.deltaTime / fadeTime;
				falpha = Mathf.Clamp01(!fin ? (1.0F - t) : t);
				yield return null;
			}
			ffading = false;
			yield break;
		}
	}

	public virtual void healMe (int amount){
		// The limit is checked before adding, so 5 healed by 3 gives 8.
		if (GGF.lifePoints < 6){
			GGF.lifePoints += amount;
		}
		else{
			return;
		}
	}

	public virtual IEnumerator playerAltHurt (float fadeTime, bool fin, int hurtamount){
		if (!invincible){
			if (fading) {
                 yield break;
            }
			if (!fading){
				GGF.PlayerHurt = true;
				this.GetComponent<AudioSource>().PlayOneShot(this.altSfx);
				// Unlike playerHurt, this method sets PlayerHurt itself and does not clamp health
				// at 0.
				GGF.lifePoints -= hurtamount;
				if (GGF.lifePoints <= 0){
					GGF.PlayerAlive = false;
					fading = false;
					GGF.PlayerHurt = false;
					StartCoroutine(this.playerDied());
					yield break;
				}
			}
			// For fadeTime seconds, fading rejects further hurt calls.
			fading = true;
			float t = 0;
			while (t < 1.0F){
				t += Time.deltaTime / fadeTime;
				yield return null;
			}
			GGF.PlayerHurt = false;
			fading = false;
		}
	}

	public virtual IEnumerator playerHurt (float fadeTime, bool fin, int hurtamount){
		if (!invincible){
			if (fading) {
                 yield break;
            }
			if (!fading){
				// Random.Range with ints excludes the upper value, so rnd is 0, 1 or 2, and 0
				// falls through to phitSfx3.
				int rnd = Random.Range(0, 3);
				if (rnd == 1){
					this.GetComponent<AudioSource>().PlayOneShot(this.phitSfx1);
				}
				else if (rnd == 2){
					this.GetComponent<AudioSource>().PlayOneShot(this.phitSfx2);
				}
				else{
					this.GetComponent<AudioSource>().PlayOneShot(this.phitSfx3);
				}
				GGF.lifePoints -= hurtamount;
				// Clamped so that damage of 99 from InstantDeath leaves 0, not a negative value.
				if (GGF.lifePoints < 0){
					GGF.lifePoints = 0;
				}
				if (GGF.lifePoints <= 0){
					GGF.PlayerAlive = false;
					fading = false;
					GGF.PlayerHurt = false;
					StartCoroutine(this.playerDied());
					yield break;
				}
			}
			fading = true;
			float t = 0;
			while (t < 1.0F){
				t += Time.deltaTime / fadeTime;
				yield return null;
			}
			GGF.PlayerHurt = false;
			fading = false;
		}
		else{
			// Callers set PlayerHurt before starting this method, so it is cleared here when
			// invincibility blocks the damage.
			GGF.PlayerHurt = false;
		}
	}

	public virtual void InvincibleOn (){
		invincible = true;
	}

	/// <summary>
	/// The five-second countdown for this runs in Update through triggerit and tx.
	/// </summary>
	public virtual void Invulnerable (){
		if (!invincible){
			triggerit = true;
			invincible = true;
		}
	}

	public virtual void Invincible (){
		if (invincible){
			invincible = false;
		}
		else{
			invincible = true;
		}
	}

	public virtual IEnumerator playerDied (){
		// GGF.dying makes the death count and the sound happen only once per death.
		if (!GGF.dying){
			GGF.TotalDeaths ++;
			this.GetComponent<AudioSource>().PlayOneShot(this.deathSfx);
			GGF.dying = true;
			float t = 0;
			while (t < 1.0F){
				t += Time.deltaTime / 1.0F;
				yield return null;
			}
		}
		else{
			yield break;
		}
		GGF.dying = true;
		GGF.PlayerAlive = false;
		MainMenu.currentMenu = 4;
		// Five rating points are subtracted only when the rating is above 0.
		if (GGF.PlayerRating > 0){
			GGF.PlayerRating -= 5;
		}
		GGF.pauseGame();
	}

	public playerHitBox (){
		TexSize = 19;
		falpha = 1.0F;
	}

	public virtual void Start (){
		// Sets the shared state back to a fresh life at full health (6 points).
		GGF.lifePoints = 6;
		GGF.dying = false;
		GGF.PlayerAlive = true;
		GGF.PlayerHurt = false;
		ffading = false;
		fading = false;
	}

	public virtual void CountDown (){
		timer += Time.deltaTime;
		// timer is never reset, so after the first second this check runs on every call.
		if (timer >= 1){
			if (GetComponent<Rigidbody>().IsSleeping()){
				Debug.Log("Rigid Body is Sleeping!");
			}
		}
	}

	public virtual void Update (){
		if (triggerit){
			// tx adds up seconds; after 5 it ends the window and clears the hurt state.
			if (tx < 5){
				tx += Time.deltaTime / 1.0F;
				invincible = true;
			}
			else{
				triggerit = false;
				tx = 0;
				GGF.PlayerHurt = false;
				invincible = false;
			}
		}
		this.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 0));
	}

	public virtual void OnCollisionEnter (Collision theCollision){
		if (theCollision.gameObject.tag == "InstantDeath"){
			this.GetComponent<AudioSource>().PlayOneShot(this.instandDeathSfx);
			GGF.PlayerHurt = true;
			StartCoroutine(this.playerHurt(0.3F, false, 99));
			Debug.Log("Instant Player Death");
		}
		if (theCollision.gameObject.tag == "Goo"){
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				((CameraGoo)(this.MainCam.GetComponent(typeof(CameraGoo)))).Splat(false);
			}
		}
		if (theCollision.gameObject.tag == "Flash"){
			((CameraGoo)(this.MainCam.GetComponent(typeof(CameraGoo)))).Splat(true);
		}
		if (theCollision.gameObject.tag == "Damager"){
			// PlayerHurt is set before the coroutine starts, so a second hit in the same frame is
			// rejected.
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				GGF.PlayerHurt = true;
				// Damage comes from the shared GGF.Damage value, not a fixed amount.
				StartCoroutine(this.playerHurt(1.0F, false, GGF.Damage));
			}
		}
		if (theCollision.gameObject.tag == "BulletX1"){
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				GGF.PlayerHurt = true;
				StartCoroutine(this.playerHurt(1.0F, false, 1));
			}
		}
		if (theCollision.gameObject.tag == "BulletX2"){
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				GGF.PlayerHurt = true;
				StartCoroutine(this.playerHurt(1.0F, false, 2));
			}
		}
		if (theCollision.gameObject.tag == "BulletX3"){
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				GGF.PlayerHurt = true;
				StartCoroutine(this.playerHurt(1.0F, false, 3));
			}
		}
		if (theCollision.gameObject.tag == "Stinger"){
			if (!(GGF.PlayerHurt || (!GGF.PlayerAlive))){
				GGF.PlayerHurt = true;
				StartCoroutine(this.playerHurt(1.0F, false, 3));
			}
		}
	}

	public virtual void OnGUI (){
		float rx = (Screen.width / GGF.nw);
		float ry = (Screen.height / GGF.nh);
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		if (!GGF.gamePaused){
			if (probe){
				// Drawn first, so it sits beneath the rest of the HUD.
				GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), probe_underlay, ScaleMode.StretchToFill, true);
			}
			GUI.DrawTexture(new Rect(8, 15, 32, 23), aTexture, ScaleMode.ScaleToFit, true);
			if (GGF.PlayerHurt){
				if (!invincible){
					// Starts a fade of falpha from 1 to 0 over one second while the player is
					// hurt.
					StartCoroutine(Fade(1.0F, false, false));
					Color _c = GUI.color;
					_c.a = falpha;
					GUI.color = _c;
					GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), hurtOverlay, ScaleMode.StretchToFill, true);
					Color _c2 = GUI.color;
					_c2.a = 1.0F;
					GUI.color = _c2;
				}
			}
			if (GGF.dying){
				StartCoroutine(Fade(2.0F, true, true));
				Color _c3 = GUI.color;
				_c3.a = falpha;
				GUI.color = _c3;
				GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), blackOverlay, ScaleMode.StretchToFill, true);
				Color _c4 = GUI.color;
				_c4.a = 1.0F;
				GUI.color = _c4;
			}
			// The group clips its texture: 8 × 19 = 152 pixels show the black background. With 6
			// life points, 114 pixels of the heart strip show.
			GUI.BeginGroup(new Rect(40, 5, TexSize * 8, 64));
			GUI.DrawTexture(new Rect(0, 0, 192, 48), hpblack, ScaleMode.StretchToFill);
			GUI.EndGroup();
			GUI.BeginGroup(new Rect(40, 5, TexSize * GGF.lifePoints, 64));
			GUI.DrawTexture(new Rect(0, 0, 192, 48), hpheart, ScaleMode.StretchToFill);
			GUI.EndGroup();
			if (GGF.BossBattle){
				GUI.BeginGroup(new Rect(40, 40, TexSize * GGF.BossHealth, 64));
				GUI.DrawTexture(new Rect(0, 0, 192, 48), enemyHearts, ScaleMode.StretchToFill);
				GUI.EndGroup();
			}
		}
	}

	public virtual void Main (){
	}
}
