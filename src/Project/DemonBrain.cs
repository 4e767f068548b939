/*
 * Drives a boss through three phases chosen by its remaining health fraction. Each frame
 * CoreUpdate runs the current phase: on a phase's first frame it rebuilds the attack timers and
 * may swap the background music. It then advances the timers for shooting bolts, spawning scourges
 * near the player and, from the mid phase on, spawning waves, while easing its uniform scale
 * toward the phase's size. Falling below a threshold moves it one phase on and plays a sound.
 */
using Framework;
using Framework.Utility;
using System;
using UnityEngine;


namespace Project
{
    public class DemonBrain : CoreBehaviour
    {

        public GameObject player;
        public GameObject bolt;
        public GameObject preScourge;
        public GameObject preWave;

        /// <summary>
        /// Seconds between bolts, scourges and waves for each phase, used as timer lengths, so a
        /// smaller value fires more often.
        /// </summary>
        public float earlyShootBoltTime = 1;
        public float midShootBoltTime = 2;
        public float lateShootBoltTime = 0.5f;

        public float earlyScourgeSpawnRate = 10.0f;
        public float midScourgeSpawnRate = 8.0f;
        public float lateScourgeSpawnRate = 5.0f;

        public float midWaveSpawnRate = 50.0f;
        public float lateWaveSpawnRate = 20.0f;

        public float preScourgeTime = 2;
        public float preWaveTime = 4;

        /// <summary>
        /// Health fractions below which the boss moves to the mid and late phases.
        /// </summary>
        public float midHealthThreshold = 0.5f;
        public float lateHealthThreshold = 0.2f;

        /// <summary>
        /// Set to Early in CoreAwake, so a value chosen before then is overwritten.
        /// </summary>
        public State state;
        private UnityTimer shootBoltTimer;
        private UnityTimer spawnScourgeTimer;
        private UnityTimer spawnWaveTimer;

        public GameObject earlyTarget;
        private Health health;

        public GameObject fragment;
        public int fragmentCount = 20;

        public float midScale = 2.0f;
        public float lateScale = 3.0f;

        /// <summary>
        /// True on a phase's first frame so that its timers are rebuilt once; it starts true so
        /// Early rebuilds the timers made in CoreAwake.
        /// </summary>
        private bool enteringState = true;
        private float scale = 1.0f;

        public AudioClip nextStageSound;
        public float midThemeVolume;
        public AudioClip midTheme;
        public float lateThemeVolume;
        public AudioClip lateTheme;
        public AudioSource backgroundMusicSource;

        protected override void CoreAwake()
        {

            AddActionHandler<Health.DeadAction>(Dead);

            // Replaced on the first Early frame; spawnWaveTimer is replaced again on entering Mid,
            // before SpawnWave first uses it.
            shootBoltTimer = new UnityTimer(earlyShootBoltTime, false);
            spawnScourgeTimer = new UnityTimer(earlyScourgeSpawnRate, false);
            spawnWaveTimer = new UnityTimer(midWaveSpawnRate, false);
            state = State.Early;
            health = GetComponent<Health>();

            // Spawns fragmentCount fragments at the boss, each turned to a random angle about the
            // vertical axis and given a spin speed between 100 and 300 whose sign flips about half
            // the time. Parenting them to the boss makes them follow it and its scale. The
            // fragment prefab needs a Spinner component, because GetComponent returns null
            // otherwise.
            for (int i = 0; i < fragmentCount; i += 1)
            {
                GameObject spinnyBit = (GameObject)Instantiate(this.fragment, this.transform.position,
                        Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, 360.0f), Vector2.up));
                Spinner spinner = spinnyBit.GetComponent<Spinner>();
                spinner.spinSpeed = UnityEngine.Random.Range(100.0f, 300.0f);
                float goodRandom = UnityEngine.Random.Range(0.0f, 1.0f);
                if (goodRandom > 0.5f)
                {
                    spinner.spinSpeed = -spinner.spinSpeed;
                }
                spinnyBit.transform.SetParent(this.transform);
            }
        }

        protected override void CoreUpdate()
        {

            switch (state)
            {
                case State.Early:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(earlyShootBoltTime, false);
                        spawnScourgeTimer = new UnityTimer(earlyScourgeSpawnRate, false);
                        enteringState = false;
                    }
                    Shoot(earlyTarget);
                    SpawnScourge();
                    // The check runs after this frame's attacks, so the new phase acts from the
                    // next frame.
                    if (health.health / health.maxHealth < midHealthThreshold)
                    {
                        state = State.Mid;
                        enteringState = true;

                        if (nextStageSound != null)
                        {
                            AudioSource.PlayClipAtPoint(nextStageSound, transform.position, 0.5f);
                        }
                    }
                    break;

                case State.Mid:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(midShootBoltTime, false);
                        // Starts complete, so a scourge spawns on the first Mid frame.
                        spawnScourgeTimer = new UnityTimer(midScourgeSpawnRate, true);
                        spawnWaveTimer = new UnityTimer(midWaveSpawnRate, false);

                        if (backgroundMusicSource != null && midTheme != null)
                        {
                            backgroundMusicSource.Stop();
                            backgroundMusicSource.clip = midTheme;
                            backgroundMusicSource.volume = midThemeVolume;
                            backgroundMusicSource.Play();
                        }

                        enteringState = false;
                    }
                    // Targets the nearest Good-tagged object instead of the fixed earlyTarget;
                    // with none present, Shoot does nothing and its timer pauses.
                    GameObject target = GetNearestGood();
                    Shoot(target);
                    SpawnScourge();
                    SpawnWave();
                    // Lerp by frame time approaches midScale gradually: going from 1 toward 2 with
                    // a 0.02 s frame, scale becomes 1.02.
                    scale = Mathf.Lerp(scale, midScale, Time.deltaTime);
                    // Even if health already fell below the late threshold during Early, the boss
                    // spends at least one Mid frame here before moving on.
                    if (health.health / health.maxHealth < lateHealthThreshold)
                    {
                        state = State.Late;
                        enteringState = true;

                        if (nextStageSound != null)
                        {
                            AudioSource.PlayClipAtPoint(nextStageSound, transform.position, 0.5f);
                        }
                    }
                    break;

                case State.Late:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(lateShootBoltTime, false);
                        // Both spawn timers start complete, so Late opens with a scourge and a
                        // wave on its first frame.
                        spawnScourgeTimer = new UnityTimer(lateScourgeSpawnRate, true);
                        spawnWaveTimer = new UnityTimer(lateWaveSpawnRate, true);

                        if (backgroundMusicSource != null && lateTheme != null)
                        {
                            backgroundMusicSource.Stop();
                            backgroundMusicSource.clip = lateTheme;
                            backgroundMusicSource.volume = lateThemeVolume;
                            backgroundMusicSource.Play();
                        }

                        enteringState = false;
                    }
                    target = GetNearestGood();
                    Shoot(target);
                    SpawnScourge();
                    SpawnWave();
                    scale = Mathf.Lerp(scale, lateScale, Time.deltaTime);
                    break;
            }

            // Written every frame, so the transform's scale always equals scale; in Early it stays
            // at 1.
            transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// The timer only advances while a target exists. On completion, a non-following bolt aimed
        /// at the target spawns just below the boss and the timer restarts from 0.
        /// </summary>
        private void Shoot(GameObject target)
        {
            if (target != null)
            {
                shootBoltTimer.Advance();

                if (shootBoltTimer.IsComplete())
                {
                    BoltLogic boltLogic = ((GameObject)Instantiate(bolt, transform.position - Vector3.up * 0.1f, new Quaternion())).GetComponent<BoltLogic>();
                    boltLogic.follow = false;
                    boltLogic.target = target;
                    shootBoltTimer.Reset();
                }
            }
        }

        private void SpawnScourge()
        {
            if (player != null)
            {
                spawnScourgeTimer.Advance();

                if (spawnScourgeTimer.IsComplete())
                {
                    // Random offset of up to 2 units on x and z around the player, dropped
                    // slightly below.
                    Vector3 positionModifier = new Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), 0.0f, UnityEngine.Random.Range(-2.0f, 2.0f));
                    GameObject scourge = (GameObject)Instantiate(preScourge, player.transform.position + positionModifier - Vector3.up * 0.1f, new Quaternion());
                    // Sends SetAlphaAction(0) before FadeInAction, then gives the
                    // TimedTransformation the same preScourgeTime and restarts it.
                    scourge.Interact(new FadeRenderer.SetAlphaAction(0));
                    scourge.Interact(new FadeRenderer.FadeInAction(preScourgeTime));
                    scourge.GetComponent<TimedTransformation>().time = preScourgeTime;
                    scourge.GetComponent<TimedTransformation>().Reset();
                    spawnScourgeTimer.Reset();
                }
            }
        }

        /// <summary>
        /// Unlike SpawnScourge, this spawns at the boss's own position and does not depend on the
        /// player.
        /// </summary>
        private void SpawnWave()
        {
            spawnWaveTimer.Advance();

            if (spawnWaveTimer.IsComplete())
            {
                GameObject wave = (GameObject)Instantiate(preWave, transform.position - Vector3.up * 0.1f, new Quaternion());
                wave.Interact(new FadeRenderer.SetAlphaAction(0));
                wave.Interact(new FadeRenderer.FadeInAction(preWaveTime));
                wave.GetComponent<TimedTransformation>().time = preWaveTime;
                wave.GetComponent<TimedTransformation>().Reset();
                spawnWaveTimer.Reset();
            }
        }

        /// <summary>
        /// Linear scan over all Good-tagged objects; on a tie the first one found is kept, and with
        /// no matches it returns null.
        /// </summary>
        private GameObject GetNearestGood()
        {
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Good");
            GameObject close = null;
            float closeDistance = float.MaxValue;

            foreach (GameObject candidate in targets)
            {
                float distance = Vector3.Distance(transform.position, candidate.transform.position);
                if (distance < closeDistance)
                {
                    closeDistance = distance;
                    close = candidate;
                }
            }

            return close;
        }

        public enum State
        {
            Early,
            Mid,
            Late
        }

        /// <summary>
        /// Handler for the Health death action: it stops the music and finds the player by the
        /// object name Player rather than through the player field. GameObject.Find returns null
        /// when no such object exists, which makes the GetComponent call throw.
        /// </summary>
        private void Dead(Health.DeadAction action)
        {
            if (backgroundMusicSource != null)
            {
                backgroundMusicSource.Stop();
            }
            GameObject.Find("Player").GetComponent<Health>().invincible = true;
        }

        public class GameCompleteAction : CoreAction
        {
            public GameCompleteAction() { }
        }
    }
}
