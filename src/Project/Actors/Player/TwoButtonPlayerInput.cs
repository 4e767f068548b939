/*
 * Drives the player from the mouse or the Plant and Dash buttons through a small state machine.
 * Update raycasts from the cursor to set movePosition and runs the per-state logic: the dash lerp,
 * the plant countdown and the restart countdown. FixedUpdate sends move or stop actions to the
 * legs and flips the facing. The player starts Frozen until startTimer elapses, and input is read
 * only while Moving. Death slows time to a third and reloads the level after restartTimer unless a
 * revive first returns the player to Moving.
 */
using UnityEngine;
using Framework;
using Framework.Debugging;
using Framework.Utility;
using Framework.StatSystem;
using Project.Actors;
using Project.Effects;

namespace Project.Actors.Player {
	public class TwoButtonPlayerInput : CoreBehaviour {

		public enum State {
			Moving,
			Dashing,
			Planting,
			Dead,
			Frozen
		}
		
		/// <summary>
		/// Seconds spent Frozen at scene start before input is accepted.
		/// </summary>
		public float startTime = 4;
		
		public Camera inputCamera;

		/// <summary>
		/// Within this distance of movePosition, FixedUpdate sends StopAction instead of
		/// MoveAction.
		/// </summary>
		public float stopDistance = 0.5f;

		/// <summary>
		/// Used as a per-second Lerp rate while Dashing, not as a fixed velocity.
		/// </summary>
		public Stat dashSpeed = new Stat(10);
		public Stat dashDistance = new Stat(10);
		public Stat plantingTime = new Stat(1);
	
		public float plantStaminaCost = 1;
		public float dashStaminaCost = 0.2f;

		public State state;

		public GameObject fireSeed;
		public GameObject footPrints;
		public GameObject spiritRing;
		public AudioClip dashSound;
		public Texture2D cursorTexture;

		private Vector3 movePosition;
		private Vector3 dashPosition;
		private Stamina stamina;
		private UnityTimer plantingTimer;
		/// <summary>
		/// Every dash lasts this long, whether or not the target was reached.
		/// </summary>
		private UnityTimer dashTimer = new UnityTimer(0.5f, false);
		
		private GameObject visual;
		private Animator animator;
		private Rigidbody rigidbody;
		private Vector3 lastFootPrintPosition;
		
		private UnityTimer startTimer;
		
		private UnityTimer restartTimer;
		/// <summary>
		/// Captured in CoreStart so the death slow-motion can be undone.
		/// </summary>
		private float standardFixedDeltaTime;

		/// <summary>
		/// Announced when this player dies; Reviver listens for it.
		/// </summary>
		public class DeadAction : CoreAction {
			
		}
		
		/// <summary>
		/// Announced only for a death with no Reviver or ReviverSpiritBrain left in the scene;
		/// FadeDisplay fades out on it.
		/// </summary>
		public class GameOverAction : CoreAction {
			
		}
		
		protected override void CoreAwake ()
		{
			AddActionHandler<Health.HurtAction>(Hurt);
			AddActionHandler<Health.DeadAction>(Dead);
			AddActionHandler<Health.RevivedAction>(Revived);
			stamina = GetComponent<Stamina>();
			plantingTimer = new UnityTimer(plantingTime, false);
			// A descendant named Visual must exist and carry the Animator that receives State and
			// Speed.
			visual = transform.FindChildRecursively("Visual").gameObject;
			animator = visual.GetComponent<Animator>();
			rigidbody = GetComponent<Rigidbody>();
			
			startTimer = new UnityTimer(startTime, false);
			restartTimer = new UnityTimer(3, false);
		}
		
		protected override void CoreStart ()
		{
			// Frozen ignores input and makes FixedUpdate keep sending StopAction until startTimer
			// completes.
			state = State.Frozen;
			standardFixedDeltaTime = Time.fixedDeltaTime;
		}

		protected override void CoreUpdate ()
		{
			// Once complete, the timer is no longer advanced, so the switch to Moving happens only
			// once.
			if(!startTimer.IsComplete()) {
				startTimer.Advance();
				if(startTimer.IsComplete()) {
					state = State.Moving;
				}
			}
			RaycastHit? hit = GetMouseTargetHit();
			if(hit != null) {
				// Keeps the player's own height so the target lies on its horizontal plane; if the
				// ray misses, the previous target stays.
				movePosition = new Vector3(hit.Value.point.x, transform.position.y, hit.Value.point.z);
			}
			
			switch(state) {
				case State.Dashing:
					// Each frame the Lerp closes dashSpeed*deltaTime of the remaining gap, which
					// is about a sixth at rate 10 and 60 fps.
					transform.position = Vector3.Lerp(transform.position, dashPosition, dashSpeed * Time.deltaTime);
					dashTimer.Advance();
					if(dashTimer.IsComplete()) {
						dashTimer.Reset();
						state = State.Moving; 
					}
					break;
				case State.Moving:
					HandleButton1();
					HandleButton2();
					break;
				case State.Planting:
					// The legs are told to stop every frame while the seed is being planted.
					Interact(new AbstractLegs.StopAction());
					plantingTimer.Advance();
					if(plantingTimer.IsComplete()) {
						// The seed goes 0.4 units toward the facing side (the sign of
						// localScale.x) at a fixed height of -0.1. Stamina is charged only when
						// planting completes.
						Instantiate(fireSeed, new Vector3(transform.position.x + Mathf.Sign(transform.localScale.x) * 0.4f, -0.1f, transform.position.z), new Quaternion());
						Interact(new Stamina.UseStaminaAction(plantStaminaCost));
						plantingTimer.Reset();
						state = State.Moving;
					}
					break;
				case State.Dead:
					// restartTimer advances only while Dead; Revived resets it, so a revive before
					// it completes cancels the reload.
					restartTimer.Advance();
					if(restartTimer.IsComplete()) {
						// timeScale and fixedDeltaTime are static and carry into the reloaded
						// scene, so the slow-motion is undone first.
						Time.timeScale = 1;
						Time.fixedDeltaTime = standardFixedDeltaTime;
						Application.LoadLevel(Application.loadedLevel);
					}
					break;
				case State.Frozen:
					break;	
			}
			// The Animator gets the enum's ordinal, so reordering State changes the values it
			// sees.
			animator.SetInteger("State", (int)state);
			if(Input.GetKeyUp(KeyCode.Escape)) {
				Application.Quit();
			}
		}

		protected void FixedUpdate() {
			switch(state) {
				case State.Moving:
					if(Vector3.Distance(movePosition, transform.position) > stopDistance) {
						Draw.Axis(movePosition);
						Interact(new AbstractLegs.MoveAction(movePosition));
					} else {
						Interact(new AbstractLegs.StopAction());
					}
					// Facing follows horizontal velocity: any x velocity that is not positive,
					// standing still included, sets scale x to -1.
					if(rigidbody.velocity.x > 0) {
						transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
					} else {
						transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
					}
					if(footPrints != null) {
						// A footprint is dropped only while moving and more than 0.5 units from
						// the last one, turned to face along the velocity.
						if(rigidbody.velocity.magnitude > 0 && Vector3.Distance(transform.position, lastFootPrintPosition) > 0.5f) {
							Instantiate(footPrints, transform.position - Vector3.up * 0.1f, Quaternion.LookRotation(rigidbody.velocity.normalized, Vector3.up));
							lastFootPrintPosition = transform.position;
						}
					}
					
					// Speed is the velocity magnitude divided by 3, so 1.5 units/s gives 0.5.
					animator.SetFloat("Speed", rigidbody.velocity.magnitude / 3f);
				
					break;
				case State.Dashing:
					break;
				case State.Planting:
					break;
				case State.Dead:
					Interact(new AbstractLegs.StopAction());
					break;
				case State.Frozen:
					Interact(new AbstractLegs.StopAction());
					break;
			}
		}

		private void HandleButton1() {
			// Fires on button release. Stamina is only checked here and is charged when planting
			// finishes.
			if(Input.GetMouseButtonUp(0) || Input.GetButtonUp("Plant")){
				if(stamina.stamina >= plantStaminaCost) {
					state = State.Planting; 
				} 
			} 
		}

		private void HandleButton2() {
			if(Input.GetMouseButtonUp(1) || Input.GetButtonUp("Dash")) {
				if(stamina.stamina >= dashStaminaCost) {
					// The dash aims at the current cursor target, and its stamina is charged up
					// front.
					dashPosition = movePosition;
					Interact(new Stamina.UseStaminaAction(dashStaminaCost));
					state = State.Dashing;
					if(dashSound != null) {
						AudioSource.PlayClipAtPoint(dashSound, transform.position, 0.5f);
					}	
				}
			}
		}

		private RaycastHit? GetMouseTargetHit() {
			// This cursor point, one unit in front of inputCamera, is where the ray starts.
			Vector3 mousePos = inputCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
			RaycastHit hit;
			// With a perspective main camera the ray points from that camera through the cursor
			// point; with an orthographic one it follows the camera's forward vector.
			Vector3 direction = mousePos - Camera.main.transform.position;
			if(Camera.main.orthographic) {
				direction = Camera.main.transform.forward;
			}
			Draw.Line(mousePos, mousePos + direction * 100f, Color.red);
			// The ray is limited to 100 units, and a miss returns null.
			if(Physics.Raycast(mousePos, direction, out hit, 100f)) {
				return hit;
			} else {
				return null; 
			}
		}

		private void Hurt(Health.HurtAction action) {
			// Broadcasts a shake with range 0.15, time 0.1 and speed 5.
			Announce(new Effects.CameraShake.ShakeAction(0.15f, 0.1f, 5f));
		}

		private void Dead(Health.DeadAction action) {
			// This guard keeps repeated DeadActions from announcing again or slowing time again.
			if(state != State.Dead) {
				Reviver[] reviver = FindObjectsOfType<Reviver>();
				ReviverSpiritBrain[] spiritBrain = FindObjectsOfType<ReviverSpiritBrain>();
				// Game over only when no revive source exists; otherwise the player waits in Dead
				// for a revive or the reload.
				if(reviver.Length + spiritBrain.Length == 0) {
					Announce(new GameOverAction());
				}
				tag = "Untagged";
				Announce(new DeadAction());

				// Scaling the fixed step with timeScale keeps the number of physics steps per real
				// second unchanged.
				Time.timeScale = 0.33f;
				Time.fixedDeltaTime = standardFixedDeltaTime * 0.33f;
				state = State.Dead;
			}
		}
		
		private void Revived(Health.RevivedAction action) {
			// Ignored unless the player is currently Dead.
			if(state == State.Dead) {
				if(spiritRing != null) {
					Instantiate(spiritRing, transform.position, new Quaternion());
				}
				tag = "Good";
				Time.timeScale = 1;
				Time.fixedDeltaTime = standardFixedDeltaTime;
				restartTimer.Reset();
				state = State.Moving;
			}
		}

	}
}
