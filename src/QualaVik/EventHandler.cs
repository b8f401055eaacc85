/*
 * Drives the diver's reactions during a dive. The component maps the tag of each trigger collider
 * the diver touches to a handler, and each handler changes air, life, movement factors, animation
 * and sound. Timed reactions go through ActivateEffect, which keeps a single current Effect: it
 * starts the effect, then ends it normally when Update finds its time has run out, or ends it
 * abruptly when another effect replaces it. Start hands this component to three nested helpers,
 * Stickies, ExpelShell and Powerup, and initializes them; Update then ticks them every frame, even
 * after death. Update also calls Death once air or life reaches zero.
 */
using UnityEngine;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;
using System.Collections.Generic;

namespace QualaVik
{
    /// <summary>
    /// The required DiveyAnimator is the one Start falls back to through GetComponent when the
    /// diveyAnimator field is left unassigned.
    /// </summary>
    [RequireComponent(typeof(DiveyAnimator))]

    public class EventHandler : MonoBehaviour
    {
        public EventHandler()
        {

        }
        /// <summary>
        /// Mirrors _deathEventFired, which Death sets and which Continue and OnLevelWasLoaded
        /// clear.
        /// </summary>
        public bool IsDead
        {
            get { return _deathEventFired; }
        }

        /// <summary>
        /// Signature of each per-tag collision handler. OnTriggerEnter2D has already disabled the
        /// other collider before the call, so handlers that keep the object in play must re-enable
        /// it themselves.
        /// </summary>
        public delegate void CollisionProcess(ref DiveyController dc, Collider2D other);
        /// <summary>
        /// Signature of an effect callback; it receives the same controller reference that was
        /// passed to ActivateEffect.
        /// </summary>
        public delegate void EffectProcess(ref DiveyController dc);

        /// <summary>
        /// Bundles the three callbacks of a timed reaction. ActivateEffect calls Start when the
        /// effect is installed, End when it is replaced by null (its time ran out, or Death), and
        /// SuddenEnd when another effect replaces it. The callbacks are invoked without null
        /// checks, so every Effect needs all three.
        /// </summary>
        public class Effect
        {
            private EffectProcess _start;
            private EffectProcess _end;
            private EffectProcess _suddenEnd;

            public Effect(EffectProcess start, EffectProcess end, EffectProcess suddenEnd)
            {
                _start = start;
                _end = end;
                _suddenEnd = suddenEnd;
            }

            public void Start(ref DiveyController diveyController)
            {
                _start(ref diveyController);
            }

            public void End(ref DiveyController diveyController)
            {
                _end(ref diveyController);
            }

            public void SuddenEnd(ref DiveyController diveyController)
            {
                _suddenEnd(ref diveyController);
            }
        }

        /// <summary>
        /// Keyed by the exact tag string of the other collider; a tag with no entry here is ignored
        /// by OnTriggerEnter2D.
        /// </summary>
        private Dictionary<string, CollisionProcess> _collisionProcess;

        /// <summary>
        /// The single active timed reaction, or null when none is running.
        /// </summary>
        private Effect currentEffect;
        /// <summary>
        /// Length of the current effect in seconds. Update only times effects whose value is above
        /// zero, so -1 (from the two-argument ActivateEffect, or from Death) means the effect never
        /// expires by itself.
        /// </summary>
        private float _effectTime;
        /// <summary>
        /// Seconds since the current effect was installed; ActivateEffect sets it back to zero.
        /// </summary>
        private float _timeLapse;

        /// <summary>
        /// Guards Death so it runs once per death. While it is set, Update skips effect timing, the
        /// float animation and the low-air warning.
        /// </summary>
        private bool _deathEventFired;

        [System.Serializable]
        public class Settings
        {
            /// <summary>
            /// _OFF and _ON are written to the movement factors: 0 blocks that axis of input and 1
            /// restores it.
            /// </summary>
            public static readonly float _OFF = 0f;
            public static readonly float _ON = 1f;
            /// <summary>
            /// Value given to terminalVelocityUp by air bubbles, air tanks and squids.
            /// </summary>
            public static readonly float _TVUP = 2f;

            public ParticleSystem FX_Death;
            public ParticleSystem FX_DeathUrchin;

            [System.Serializable]
            public class AirTank
            {
                /// <summary>
                /// Multiplies the current moveDirection when an air tank is collected, so 0.3 keeps
                /// 30% of the diver's motion.
                /// </summary>
                [Range(0.05f, 1f)]
                public float inheritDiveySpeed = 0.3f;
            }
            [System.Serializable]
            public class Crab
            {
                /// <summary>
                /// Subtracted once from air on contact with a crab.
                /// </summary>
                [Range(0.5f, 5f)]
                public float airLost = 1f;
            }
            [System.Serializable]
            public class JellyFish
            {
                /// <summary>
                /// Length in seconds of the shock effect that a jellyfish passes to ActivateEffect.
                /// </summary>
                [Range(0.1f, 5f)]
                public float stunTime = 0.5f;
            }
            [System.Serializable]
            public class StingRay
            {
                /// <summary>
                /// Length of the stingray shock; airLost is taken from air once, on contact.
                /// </summary>
                [Range(0.1f, 5f)]
                public float stunTime = 0.2f;
                [Range(0.5f, 5f)]
                public float airLost = 1f;
            }
            [System.Serializable]
            public class Turtle
            {
                /// <summary>
                /// Length of the push away from the turtle. With the diver at (0,2) and the turtle
                /// at (0,0), the normalized direction is (0,1) and moveDirection becomes (0,10).
                /// </summary>
                [Range(5f, 25f)]
                public float bounceForce = 10f;
                /// <summary>
                /// Used as the effect time, so left-right steering stays off for this many seconds.
                /// </summary>
                [Range(0.1f, 2f)]
                public float LRMovementDelay = 0.2f;
                /// <summary>
                /// Written to terminalVelocityUp when the effect starts; neither End nor SuddenEnd
                /// puts the old value back.
                /// </summary>
                [Range(0f, 15f)]
                public float SetTerminalUp = 5f;
            }

            [System.Serializable]
            public class Squid
            {
                /// <summary>
                /// Serves as both the tween time of the squid's move and the effect length.
                /// </summary>
                [Range(0.1f, 5f)]
                public float duration = 0.5f;
                /// <summary>
                /// The squid travels thrustSpeed * duration along its up axis, for example 20 * 0.5
                /// = 10 units, and the diver leaves with moveDirection equal to up * 20.
                /// </summary>
                [Range(5f, 50f)]
                public float thrustSpeed = 20f;
            }
            [System.Serializable]
            public class Blowfish
            {
                /// <summary>
                /// The three values add up to the effect length: 0.5 + 0.5 + 0.5 = 1.5 seconds
                /// before End starts the ease back.
                /// </summary>
                [Range(0.1f, 5f)]
                public float inverseSteeringDuration = 0.5f;
                [Range(0f, 5f)]
                public float easeIn = 0.5f;
                [Range(0f, 5f)]
                public float easeOut = 0.5f;
            }
            [System.Serializable]
            public class ShellNet
            {
                /// <summary>
                /// Spawned at the net's position when the diver touches a shell net.
                /// </summary>
                public ParticleSystem FX_Sparkle;
            }
		
            [System.Serializable]
            public class Mine
            {
                /// <summary>
                /// Spawned at the mine's position when it explodes.
                /// </summary>
                public ParticleSystem FX_MineExplode;
            }

            [System.Serializable]
            public class Mine2
            {
                public ParticleSystem FX_MineExplodeMega;
            }

            [System.Serializable]
			public class Nautilus
			{
                /// <summary>
                /// Share of carried shells thrown out on contact, rounded with Mathf.RoundToInt;
                /// 0.5 of 6 shells expels 3.
                /// </summary>
                [Range(0.01f, 1f)]
                public float expelPercentage = 0.5f;
                /// <summary>
                /// Speed given to each expelled shell's MoveToward once it turns back toward the
                /// nautilus.
                /// </summary>
                [Range(2f, 20f)]
                public float attractSpeed = 10f;
				
				/// <summary>
				/// bounceForce, LRMovementDelay and SetTerminalUp play the same role as in Turtle,
				/// here for the nautilus bounce.
				/// </summary>
				[Range(5f, 25f)]
                public float bounceForce = 10f;
				[Range(0.1f, 2f)]
                public float LRMovementDelay = 0.2f;
				[Range(0f, 15f)]
                public float SetTerminalUp = 5f;
                /// <summary>
                /// Name of the layer the nautilus is moved to after contact, at the same point
                /// where its collider is re-enabled.
                /// </summary>
                public string setLayerAfterCollide = string.Empty;
			}

            public AirTank airTank;
            /// <summary>
            /// Several fields share one settings class for a regular and a jurassic variant (crab
            /// and jurassicCrab, and so on), so each variant is tuned on its own.
            /// </summary>
            public Crab crab;
            public Crab jurassicCrab;
            public JellyFish jellyfish;
            public JellyFish jurassicJellyfish;
            public StingRay stingray;
            public StingRay jurassicRay;
            public Turtle turtle;
            public Turtle jurassicTurtle;
            public Squid squid;
            public Squid jurassicSquid;
            public Blowfish blowfish;
            public Nautilus nautilus;
            public ShellNet shellNet;
            public Mine mine;
            public Mine2 mine2;
        }

        /// <summary>
        /// Tracks enemies stuck to the diver. It holds at most stickPosition.Length of them at
        /// once, stuns the diver from time to time while jellyfish or stingrays are attached, and
        /// burns extra air for each crab or stingray. When a stick runs out, the enemy is detached,
        /// drifts away and then plays its animation. eventHandler must be set before Init, and
        /// Process runs every frame.
        /// </summary>
        [System.Serializable]
        public class Stickies
        {
            /// <summary>
            /// Seconds between stuns while a jellyfish or stingray is attached.
            /// </summary>
            [Range(0.5f, 5f)]
            public float stunEveryXSec = 1f;
            /// <summary>
            /// Stun length per attached jellyfish or stingray, so more of them make each stun
            /// longer.
            /// </summary>
            [Range(0.05f, 1f)]
            public float stunDuration = 0.1f;
            /// <summary>
            /// Extra air burned per second for each attached crab or stingray.
            /// </summary>
            [Range(0.01f, 1f)]
            public float additionalAirBurn = 0.1f;
            /// <summary>
            /// How long each enemy stays attached. It has no default in code, so the Inspector
            /// value decides.
            /// </summary>
            [Range(0.5f, 20f)]
            public float stickiesDuration;
            /// <summary>
            /// Anchor points for stuck enemies. The array length caps how many can be attached, and
            /// the slots are filled round robin.
            /// </summary>
            public Transform[] stickPosition;

            /// <summary>
            /// Base drift time after detaching; Remove scales it at random by 0.8 to 1.2, so 2
            /// becomes 1.6 to 2.4 seconds.
            /// </summary>
            [Range(0.5f, 10f)]
            public float removeTime = 2f;
            [Range(0.5f, 10f)]
            public float removeSpeed = 2f;
            /// <summary>
            /// Bounds for the random spin rate, in degrees per second, of a detached enemy.
            /// </summary>
            [Range(10f, 360f)]
            public float removeRotateMin = 50f;
            [Range(10f, 360f)]
            public float removeRotateMax = 50f;

            [HideInInspector]
            public EventHandler eventHandler;

            /// <summary>
            /// Per-type counts. Add and Remove keep them in step with _enemies, and the stun, air
            /// drain, urchin kill and crab indicator all read them.
            /// </summary>
            private int _urchinCount;
            private int _jellyCount;
            private int _stingRayCount;
            private int _crabCount;
            public enum StickiesType { URCHIN, JELLYFISH, STINGRAY, CRAB };
            /// <summary>
            /// Attached enemies in the order they were added. Index 0 is the oldest and is the one
            /// evicted when the list is full.
            /// </summary>
            private List<Sticking> _enemies;
            /// <summary>
            /// Countdown in seconds to the next stun check.
            /// </summary>
            private float _upcomingStun;
            /// <summary>
            /// Init sets this to true; it is cleared when a third urchin attaches.
            /// </summary>
            private bool _canStun;
            /// <summary>
            /// Slot the next enemy will be parented to; it wraps to 0 after the last slot.
            /// </summary>
            private int _stickThisPositionNext;
            private int _maxStickiesCount;
            /// <summary>
            /// Detached enemies still drifting away.
            /// </summary>
            private List<Removing> _removing;

            /// <summary>
            /// One attached enemy with its remaining time and type.
            /// </summary>
            public class Sticking
            {
                public GameObject gameObject;
                public float timeLeft;
                public StickiesType enemy;

                public Sticking(GameObject g, float stickDuration, StickiesType type)
                {
                    gameObject = g;
                    timeLeft = stickDuration;
                    enemy = type;
                }
            }

            /// <summary>
            /// Reads stickPosition, so the array must be assigned first. Calling it again replaces
            /// the lists and counts without detaching anything already parented to a slot.
            /// </summary>
            public void Init()
            {
                _urchinCount = 0;
                _jellyCount = 0;
                _stingRayCount = 0;
                _crabCount = 0;
                _stickThisPositionNext = 0;
                _maxStickiesCount = stickPosition.Length;
                _upcomingStun = stunEveryXSec;
                _canStun = true;
                _enemies = new List<Sticking>();
                _removing = new List<Removing>();

            }

            /// <summary>
            /// Runs each frame in three steps: the stun timer, the air drain, then expiry of
            /// attached enemies and movement of detached ones.
            /// </summary>
            public void Process()
            {
                _upcomingStun -= Time.deltaTime;
                if (_upcomingStun <= 0f)
                {
                    // Fires a stun only while stunning is allowed and at least one jellyfish or
                    // stingray is attached. With 2 jellyfish, 1 stingray and stunDuration 0.1, the
                    // stun lasts 0.3 seconds.
                    if (_canStun && _jellyCount + _stingRayCount > 0)
                        eventHandler.ActivateEffect(ref eventHandler.diveyController, new Effect(_dcStickStunProcess, (ref DiveyController _dc) =>
                        {
                            eventHandler.diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK);
                            SFX.instance.Stop();
                            _dc.settings.LRMovementFactor = Settings._ON;
                            _dc.settings.UDMovementFactor = Settings._ON;
                        }, (ref DiveyController _dc) =>
                        {
                            HOTween.Kill();
                            eventHandler.diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK);
                            SFX.instance.Stop();
                            _dc.settings.LRMovementFactor = Settings._ON;
                            _dc.settings.UDMovementFactor = Settings._ON;
                        }), stunDuration * (_jellyCount + _stingRayCount));
                    // The countdown resets whether or not a stun fired. Adding the stun length
                    // means the next interval counts from the end of the stun: 1 + 0.3 = 1.3
                    // seconds.
                    _upcomingStun = stunEveryXSec + stunDuration * (_jellyCount + _stingRayCount);
                }
                // With 2 crabs, 1 stingray and additionalAirBurn 0.1, air drops by 0.3 per second.
                eventHandler.diveyController.settings.air -= (_crabCount + _stingRayCount) * additionalAirBurn * Time.deltaTime;

                // The index only advances when nothing was removed, because Remove shifts the
                // later entries down by one.
                for (int i = 0; i < _enemies.Count;)
                {
                    _enemies[i].timeLeft -= Time.deltaTime;
                    if (_enemies[i].timeLeft <= 0f)
                    {
                        Remove(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
                for (int i = 0; i < _removing.Count;)
                {
                    _removing[i].timeElapsed += Time.deltaTime;
                    // A transform destroyed elsewhere compares equal to null in Unity, so its
                    // entry is dropped without touching it.
                    if (_removing[i].transform == null)
                    {
                        _removing.RemoveAt(i);
                        continue;
                    }
                    // driftDirection already includes removeSpeed from Remove. With removeSpeed 2,
                    // the detached enemy therefore covers 4 units per second.
                    _removing[i].transform.position += _removing[i].driftDirection * removeSpeed * Time.deltaTime;
                    // The rotation is set absolutely from the elapsed time rather than added each
                    // frame, so the angle equals rate times seconds.
                    _removing[i].transform.rotation = Quaternion.Euler(0f, 0f, _removing[i].rotateAtZ * _removing[i].timeElapsed);
                    // Once its randomized time has passed, the enemy plays its EnemyActivateAnim
                    // and stops being moved here.
                    if (_removing[i].timeElapsed > _removing[i].removeTime)
                    {
                        _removing[i].transform.GetComponent<EnemyActivateAnim>().Play();
                        _removing.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }

            /// <summary>
            /// When every slot is full, the oldest enemy is detached first. If this is the first
            /// jellyfish or stingray, the stun countdown restarts, so the first stun comes a full
            /// interval later.
            /// </summary>
            public void Add(Collider2D c, StickiesType e)
            {
                if (_enemies.Count >= _maxStickiesCount)
                    Remove(0);
                if (_jellyCount + _stingRayCount == 0)
                    _upcomingStun = stunEveryXSec;
                _enemies.Add(new Sticking(c.gameObject, stickiesDuration, e));
                switch (e)
                {
                    case StickiesType.JELLYFISH: _jellyCount++; break;
                    case StickiesType.STINGRAY: _stingRayCount++; break;
                    case StickiesType.URCHIN: _urchinCount++; break;
                    case StickiesType.CRAB: _crabCount++; break;
                }
                // A third attached urchin sets air to -1 and disables further stuns; Update then
                // sees air at or below zero and calls Death.
                if (_urchinCount >= 3)
                {
                    _canStun = false;
                    eventHandler.diveyController.settings.air = -1f;
                }

                // Shows the crab indicator whenever any crab or stingray is attached.
                if (_crabCount + _stingRayCount > 0)
                    UI.instance.ShowStickyCrab = true;

                // The collider was disabled by OnTriggerEnter2D. It is switched back on and moved
                // to the "IgnoreAll" layer before the enemy is parented to its slot at zero local
                // offset.
                c.enabled = true;
                c.gameObject.layer = LayerMask.NameToLayer("IgnoreAll");
                c.transform.parent = stickPosition[_stickThisPositionNext++];
                c.transform.localPosition = Vector3.zero;
                // Wraps the slot index: with 3 slots, the enemies go to 0, 1, 2, 0 and so on.
                _stickThisPositionNext = _stickThisPositionNext >= _maxStickiesCount ? 0 : _stickThisPositionNext;
            }

            /// <summary>
            /// Decrements the type count, unparents the enemy and queues it to drift. Its direction
            /// points from the diver's position to the enemy, and its spin is positive when the
            /// enemy is left of the diver and negative otherwise.
            /// </summary>
            public void Remove(int index)
            {
                switch (_enemies[index].enemy)
                {
                    case StickiesType.JELLYFISH: _jellyCount--; break;
                    case StickiesType.STINGRAY: _stingRayCount--; break;
                    case StickiesType.URCHIN: _urchinCount--; break;
                    case StickiesType.CRAB: _crabCount--; break;
                }
                GameObject g = _enemies[index].gameObject;
                g.transform.parent = null;
                _enemies.RemoveAt(index);

                _removing.Add(new Removing(g.transform, removeTime * Random.Range(0.8f, 1.2f), (g.transform.position - eventHandler.transform.position).normalized * removeSpeed, Random.Range(removeRotateMin, removeRotateMax) * (g.transform.position.x < eventHandler.transform.position.x ? 1f : -1f)));

                // Hides the crab indicator once no crab or stingray is left attached.
                if (_crabCount + _stingRayCount <= 0)
                {
                    UI.instance.ShowStickyCrab = false;
                }
            }

            /// <summary>
            /// The index stays at 0 because each Remove shrinks the list, so the loop ends when the
            /// list is empty.
            /// </summary>
            public void RemoveAll()
            {
                for (int i = 0; i < _enemies.Count;)
                {
                    Remove(i);
                }
            }

            /// <summary>
            /// Start callback of the periodic stun: it blocks both movement axes, stops the diver
            /// and plays the shock clip and sound.
            /// </summary>
            private void _dcStickStunProcess(ref DiveyController _dc)
            {
                _dc.settings.LRMovementFactor = Settings._OFF;
                _dc.settings.UDMovementFactor = Settings._OFF;
                _dc.settings.moveDirection = Vector2.zero;
                eventHandler.diveyAnimator.Play(DiveyAnimator.AnimatorClip.SHOCK);
                SFX.instance.Play("SFX_Shock");
            }
        }

        /// <summary>
        /// Drift state shared by Stickies and ExpelShell: the object, the time it has moved, its
        /// direction, its spin rate and how long it keeps drifting.
        /// </summary>
        private class Removing
        {
            public Transform transform;
            public float timeElapsed;
            public Vector3 driftDirection;
            public float rotateAtZ;
            public float removeTime;
            public Removing(Transform t, float removeIn, Vector3 direction, float rotate)
            {
                transform = t;
                timeElapsed = 0;
                driftDirection = direction;
                rotateAtZ = rotate;
                removeTime = removeIn;
            }
        }

        /// <summary>
        /// Throws part of the diver's shells outward in a ring. After expelTime, each shell gets a
        /// MoveToward toward a target. Each Expel call forms one group, and _remove, _target and
        /// _attractSpeed are parallel lists indexed by group, so they must always grow and shrink
        /// together.
        /// </summary>
        [System.Serializable]
        public class ExpelShell
        {
            public float expelSpeed = 10f;
            public float expelTime = 2f;
            public Transform shell;
            public string layerDuringExpel;
            public string layerAfterExpel;

            [HideInInspector]
            public EventHandler eventHandler;
            /// <summary>
            /// Groups of shells, one inner list per Expel call.
            /// </summary>
            private List<List<Removing>> _remove;
            /// <summary>
            /// Target of each group, at the same index as in _remove.
            /// </summary>
            private List<Transform> _target;
            private List<float> _attractSpeed;

            public void Init()
            {
                _remove = new List<List<Removing>>();
                _target = new List<Transform>();
                _attractSpeed = new List<float>();
            }
            /// <summary>
            /// Moves and spins each shell of each group. A shell whose time has passed is handed to
            /// MoveToward, and a group is dropped once it is empty.
            /// </summary>
            public void Process()
            {
                if (_remove.Count == 0)
                    return;
                for (int i = 0; i < _remove.Count;)
                {
                    for (int j = 0; j < _remove[i].Count;)
                    {
                        // Guards against shells that were destroyed while drifting.
                        if (_remove[i][j].transform != null)
                        {
                            _remove[i][j].timeElapsed += Time.deltaTime;
                            _remove[i][j].transform.position += _remove[i][j].driftDirection * expelSpeed * Time.deltaTime;
                            _remove[i][j].transform.rotation = Quaternion.Euler(0f, 0f, _remove[i][j].rotateAtZ * _remove[i][j].timeElapsed);
                        }
                        // After removeTime, the shell gets a MoveToward aimed at its group's
                        // target at its group's speed, switches to layerAfterExpel and is no
                        // longer moved here.
                        if (_remove[i][j].transform != null && _remove[i][j].timeElapsed > _remove[i][j].removeTime)
                        {
                            MoveToward mt = _remove[i][j].transform.gameObject.AddComponent<MoveToward>();
                            mt.target = _target[i];
                            mt.speed = _attractSpeed[i];
                            mt.gameObject.layer = LayerMask.NameToLayer(layerAfterExpel);

                            _remove[i].RemoveAt(j);
                        }
                        else
                        {
                            ++j;
                        }
                    }
                    // When a group runs empty, all three parallel lists drop index i together, so
                    // they stay aligned; otherwise the loop moves on to the next group.
                    if (_remove[i].Count == 0)
                    {
                        _remove.RemoveAt(i);
                        _target.RemoveAt(i);
                        _attractSpeed.RemoveAt(i);
                    }
                    else
                        ++i;
                }
            }

            /// <summary>
            /// Clamps count to the shells the diver carries and removes them from the count. With
            /// count 0 an empty group is still added, and the next Process call removes it.
            /// </summary>
            public void Expel(int count, Transform from, Transform to, float attractToSpeed)
            {
                if (eventHandler.diveyController.data.shellCount < count)
                {
                    count = eventHandler.diveyController.data.shellCount;
                }
                eventHandler.diveyController.data.shellCount -= count;
                List<Removing> r = new List<Removing>();
                for (int i = 0; i < count; ++i)
                {
                    // Each shell starts at the diver and moves outward along an evenly spaced
                    // angle: with count 4, the angles are 0, 90, 180 and 270 degrees (i / count of
                    // a full turn). The direction is normalized; Process applies expelSpeed.
                    r.Add(new Removing(Instantiate(shell, from.position, Quaternion.identity) as Transform, expelTime, new Vector3(Mathf.Cos(2f * Mathf.PI * i / count), Mathf.Sin(2f * Mathf.PI * i / count)).normalized, 0));
                    // r[i] is the shell just added, because r starts empty and gains one entry per
                    // pass.
                    r[i].transform.gameObject.layer = LayerMask.NameToLayer(layerDuringExpel);
                }
                // All three lists are appended together so the new group has the same index in
                // each.
                _remove.Add(r);
                _target.Add(to);
                _attractSpeed.Add(attractToSpeed);
            }
        }

        /// <summary>
        /// Keeps at most one timed powerup active. Enabling a different power first turns off the
        /// current one; enabling the same power again only restarts its timer. Process turns the
        /// power off once _timeLapsed reaches _targetTime.
        /// </summary>
        [System.Serializable]
        public class Powerup
        {

            [System.Serializable]
            public class MermaidPower
            {
                public Mermaid mermaid;
                public GameObject displayMermaidUI;
                [Range(1, 20)]
                public float duration = 5.0f;
                [Range(0, 5)]
                public float delay = 0.1f;
            }

            [System.Serializable]
            public class DivingBellPower
            {
                public DivingBell divingBell;
                /// <summary>
                /// Seconds until the diving bell is turned off.
                /// </summary>
                [Range(1, 20)]
                public float duration = 10.0f;
                /// <summary>
                /// Downward speed set as moveDirection while the bell is active.
                /// </summary>
                [Range(1, 20)]
                public float diveSpeed = 10.0f;
                /// <summary>
                /// Share of diveSpeed kept when the power ends: 0.5 * 10 leaves moveDirection at
                /// (0,-5).
                /// </summary>
                [Range(0, 1f)]
                public float inheritSpeed = 0.5f;
            }

            [System.Serializable]
            public class DepthChargePower
            {
                public DepthCharge depthCharge;
                [Range(1, 200)]
                public float duration = 10.0f;
                /// <summary>
                /// Downward speed while the depth charge is active.
                /// </summary>
                [Range(1, 100)]
                public float diveSpeed = 100.0f;
                [Range(0, 1f)]
                public float inheritSpeed = 0.5f;
            }

            [System.Serializable]
            public class DolphinPower
            {
                public Dolphin dolphin;
                [Range(1, 20)]
                public float duration = 10.0f;
                [Range(1, 20)]
                public float diveSpeed = 10.0f;
                /// <summary>
                /// Multiplies LRMoveSpeed while the power is active; 1.1 adds 10%.
                /// </summary>
                [Range(0, 2f)]
                public float LRMoveIncrease = 1.1f;
                [Range(0, 1f)]
                public float inheritSpeed = 0.5f;
            }

            public MermaidPower mermaidPower;
            public DivingBellPower divingBellPower;
            public DepthChargePower depthChargePower;
            public DolphinPower dolphinPower;
            /// <summary>
            /// The ichty power reuses the dolphin settings class.
            /// </summary>
            public DolphinPower ichtyPower;

            [HideInInspector]
            public EventHandler eventHandler;

            /// <summary>
            /// Duration of the active power; -1 until a power is enabled.
            /// </summary>
            private float _targetTime;
            private float _timeLapsed;

            public enum Power { MERMAID, DIVING_BELL, DEPTH_CHARGE, DOLPHIN, ICHTY, NONE };
            private Power _currentPower;

            /// <summary>
            /// Values taken before a power changes them and written back when it is turned off.
            /// </summary>
            private float _savedAirBurnRate;
            private float _savedLRMoveSpeed;

            /// <summary>
            /// Captures the current burn rate and sideways speed before Reset, because Reset runs
            /// every disable branch, and those branches write these saved values back.
            /// </summary>
            public void Init()
            {
                _targetTime = -1f;
                _timeLapsed = 0;
                _savedAirBurnRate = eventHandler.diveyController.settings.airBurnRate;
                _savedLRMoveSpeed = eventHandler.diveyController.settings.LRMoveSpeed;
                _currentPower = Power.NONE;
                Reset();
            }

            public void Process()
            {
                // Counts time only while a power is active and has a positive duration.
                if (_currentPower != Power.NONE)
                    if (_targetTime > 0f)
                    {
                        _timeLapsed += Time.deltaTime;
                        if (_timeLapsed >= _targetTime)
                        {
                            Enable(_currentPower, false);
                        }
                    }
            }

            /// <summary>
            /// Runs the disable branch of every power, whether or not it is active. Those branches
            /// set moveDirection to each power's inherit speed, so the direction is saved first and
            /// restored afterwards. Movement factors, burn rate, sideways speed and sprite
            /// visibility are still reset.
            /// </summary>
            public void Reset()
            {
                Vector3 v = eventHandler.diveyController.settings.moveDirection;
                Enable(Power.MERMAID, false);
                Enable(Power.DIVING_BELL, false);
                Enable(Power.DEPTH_CHARGE, false);
                Enable(Power.DOLPHIN, false);
                Enable(Power.ICHTY, false);
                eventHandler.diveyController.settings.moveDirection = v;
            }

            public void Enable(Power power, bool setEnable)
            {
                if (setEnable)
                {
                    // The else belongs to the inner if. Re-enabling the active power restarts its
                    // timer and returns without running setup again.
                    if (_currentPower != Power.NONE)
                        if (_currentPower != power)
                            Enable(_currentPower, false);
                        else
                        {
                            _timeLapsed = 0;
                            return;
                        }
                    _currentPower = power;
                    switch (power)
                    {
                        case Power.MERMAID:
                            _targetTime = (mermaidPower.duration);
                            mermaidPower.mermaid.gameObject.SetActive(true);
                            mermaidPower.displayMermaidUI.SetActive(true);
                            // The burn rate is saved just before it is zeroed. If another power
                            // was active, its disable branch has already written its saved value
                            // back.
                            _savedAirBurnRate = eventHandler.diveyController.settings.airBurnRate;
                            eventHandler.diveyController.settings.airBurnRate = 0f;
                            break;
                        case Power.DIVING_BELL:
                            _targetTime = (divingBellPower.duration);
                            divingBellPower.divingBell.gameObject.SetActive(true);
                            //set dive speed
                            eventHandler.diveyController.settings.LRMovementFactor = 0.5f;
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._OFF;
                            eventHandler.diveyController.settings.moveDirection = (Vector2.up * -1) * divingBellPower.diveSpeed;
                            _savedAirBurnRate = eventHandler.diveyController.settings.airBurnRate;
                            eventHandler.diveyController.settings.airBurnRate = 0f;
                            break;
                        case Power.DEPTH_CHARGE:
                            _targetTime = (depthChargePower.duration);
                            depthChargePower.depthCharge.gameObject.SetActive(true);
                            //set dive speed
                            eventHandler.diveyController.settings.LRMovementFactor = 0.5f;
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._OFF;
                            eventHandler.diveyController.settings.moveDirection = (Vector2.up * -1) * depthChargePower.diveSpeed;
                            _savedAirBurnRate = eventHandler.diveyController.settings.airBurnRate;
                            eventHandler.diveyController.settings.airBurnRate = 0f;
                            break;
                        case Power.DOLPHIN:
                            _targetTime = (dolphinPower.duration);
                            dolphinPower.dolphin.gameObject.SetActive(true);
                            //set dive speed
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._OFF;
                            eventHandler.diveyController.settings.moveDirection = (Vector2.up * -1) * dolphinPower.diveSpeed;
                            // Saves LRMoveSpeed before scaling it so the disable branch can
                            // restore it, then hides the diver's sprite.
                            _savedLRMoveSpeed = eventHandler.diveyController.settings.LRMoveSpeed;
                            eventHandler.diveyController.settings.LRMoveSpeed *= (dolphinPower.LRMoveIncrease);
                            //set diver invisible
                            eventHandler.diveyController.GetComponent<SpriteRenderer>().enabled = false;
                            break;
                        case Power.ICHTY:
                            _targetTime = (ichtyPower.duration);
                            ichtyPower.dolphin.gameObject.SetActive(true);
                            //set dive speed
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._OFF;
                            eventHandler.diveyController.settings.moveDirection = (Vector2.up * -1) * ichtyPower.diveSpeed;
                            // Same setup as the dolphin, reading from the ichty settings.
                            _savedLRMoveSpeed = eventHandler.diveyController.settings.LRMoveSpeed;
                            //set diver invisible
                            eventHandler.diveyController.GetComponent<SpriteRenderer>().enabled = false;
                            eventHandler.diveyController.settings.LRMoveSpeed *= (ichtyPower.LRMoveIncrease);
                            break;
                    }
                    // A newly enabled power always starts timing from zero.
                    _timeLapsed = 0;
                }
                else
                {
                    // Turns off the given power and writes back the values it changed. Then
                    // _currentPower becomes NONE.
                    switch (power)
                    {
                        case Power.MERMAID:
                            mermaidPower.mermaid.gameObject.SetActive(false);
                            mermaidPower.displayMermaidUI.SetActive(false);
                            eventHandler.diveyController.settings.airBurnRate = _savedAirBurnRate;
                            break;
                        case Power.DIVING_BELL:
                            divingBellPower.divingBell.gameObject.SetActive(false);
                            //set back dive speed
                            eventHandler.diveyController.settings.LRMovementFactor = Settings._ON;
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._ON;
                            // Leaves the diver sinking at a share of the bell speed: 0.5 * 10
                            // gives (0,-5).
                            eventHandler.diveyController.settings.moveDirection = Vector2.up * -1 * divingBellPower.inheritSpeed * divingBellPower.diveSpeed;
                            eventHandler.diveyController.settings.airBurnRate = _savedAirBurnRate;
                            break;
                        case Power.DEPTH_CHARGE:
                            depthChargePower.depthCharge.gameObject.SetActive(false);
                            //set back dive speed
                            eventHandler.diveyController.settings.LRMovementFactor = Settings._ON;
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._ON;
                            eventHandler.diveyController.settings.moveDirection = Vector2.up * -1 * depthChargePower.inheritSpeed * depthChargePower.diveSpeed;
                            eventHandler.diveyController.settings.airBurnRate = _savedAirBurnRate;
                            break;
                        case Power.DOLPHIN:
                            dolphinPower.dolphin.gameObject.SetActive(false);
                            //set dive back speed
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._ON;
                            eventHandler.diveyController.settings.moveDirection = Vector2.up * -1 * dolphinPower.inheritSpeed * dolphinPower.diveSpeed;
                            // Restores the sideways speed saved when the power was enabled.
                            eventHandler.diveyController.settings.LRMoveSpeed = _savedLRMoveSpeed;
                            //set diver visible
                            eventHandler.diveyController.GetComponent<SpriteRenderer>().enabled = true;
                            break;
                        case Power.ICHTY:
                            ichtyPower.dolphin.gameObject.SetActive(false);
                            //set dive back speed
                            eventHandler.diveyController.settings.UDMovementFactor = Settings._ON;
                            eventHandler.diveyController.settings.moveDirection = Vector2.up * -1 * ichtyPower.inheritSpeed * ichtyPower.diveSpeed;
                            eventHandler.diveyController.settings.LRMoveSpeed = _savedLRMoveSpeed;
                            //set diver visible
                            eventHandler.diveyController.GetComponent<SpriteRenderer>().enabled = true;
                            break;
                    }
                    _currentPower = Power.NONE;
                }
            }
        }

        public Settings settings;

        public Stickies stickies;

        public ExpelShell expelShell;

        public Powerup powerup;

        /// <summary>
        /// Set in the Inspector, or found by Start on the same GameObject.
        /// </summary>
        public DiveyAnimator diveyAnimator;
        public DiveyController diveyController;
        public DiveyUpgrade diveyUpgrade;

        /// <summary>
        /// Each helper gets this component before its Init runs, because Powerup.Init reads
        /// diveyController through it. The handler table is filled last, and collisions are looked
        /// up in it afterwards.
        /// </summary>
        private void Start()
        {
            HOTween.Init();
            _effectTime = 0f;

            if (diveyAnimator == null)
            {
                diveyAnimator = GetComponent<DiveyAnimator>();
            }

            // Keeps the screen from sleeping during play.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Records the shell bank at the start of this game; ContinueFee is set to 50 for the
            // run.
            GameDataManager.instance.ShellInBankPreGame = GameDataManager.instance.ShellInBank;
            GameDataManager.instance.ContinueFee = 50;

            _collisionProcess = new Dictionary<string, CollisionProcess>();
            _deathEventFired = false;

            stickies.eventHandler = this;
            expelShell.eventHandler = this;
            powerup.eventHandler = this;

            stickies.Init();
            expelShell.Init();
            powerup.Init();

            //pickups
            _collisionProcess["AirBubble"] = new CollisionProcess(_dcAirBubbleProcess);
            _collisionProcess["Shell"] = new CollisionProcess(_dcShellProcess);
            _collisionProcess["AirTank"] = new CollisionProcess(_dcAirTankProcess);

            //enemies that harm
            _collisionProcess["Crab"] = new CollisionProcess(_dcCrabProcess);
            _collisionProcess["Jurassic Crab"] = new CollisionProcess(_dcJurassicCrabProcess);
            _collisionProcess["Urchin"] = new CollisionProcess(_dcUrchinProcess);
            _collisionProcess["Jurassic Urchin"] = new CollisionProcess(_dcJurassicUrchinProcess);
            _collisionProcess["Shark"] = new CollisionProcess(_dcSharkProcess);
            _collisionProcess["Nautilus"] = new CollisionProcess(_dcNautilusProcess);
            _collisionProcess["Wolf Eel"] = new CollisionProcess(_dcEelProcess);
            _collisionProcess["Dunklesteous"] = new CollisionProcess(_dcRexProcess);
            _collisionProcess["Mine"] = new CollisionProcess(_dcMineProcess);
            _collisionProcess["Mega Mine"] = new CollisionProcess(_dcMegaMineProcess);

            //enemies that slow/effect
            _collisionProcess["Jellyfish"] = new CollisionProcess(_dcJellyfishProcess);
            _collisionProcess["Jurassic Jellyfish"] = new CollisionProcess(_dcGlowJellyfishProcess);
            _collisionProcess["Sting Ray"] = new CollisionProcess(_dcShockrayProcess);
            _collisionProcess["Jurassic Ray"] = new CollisionProcess(_dcGlowShockrayProcess);
            _collisionProcess["Turtle"] = new CollisionProcess(_dcTurtleProcess);
            _collisionProcess["Jurassic Turtle"] = new CollisionProcess(_dcJurassicTurtleProcess);
            _collisionProcess["Squid"] = new CollisionProcess(_dcSquidProcess);
            _collisionProcess["Jurassic Squid"] = new CollisionProcess(_dcJurassicSquidProcess);
            _collisionProcess["Blowfish"] = new CollisionProcess(_dcBlowfishProcess);

            //enemies that stick
            _collisionProcess["Sticky Jellyfish"] = new CollisionProcess(_dcStickyJellyfishProcess);
            _collisionProcess["Sticky Ray"] = new CollisionProcess(_dcStickyShockrayProcess);
            _collisionProcess["Sticky Urchin"] = new CollisionProcess(_dcStickyUrchinProcess);
            _collisionProcess["Sticky Crab"] = new CollisionProcess(_dcStickyCrabProcess);

            //shell net
            _collisionProcess["Shell Net"] = new CollisionProcess(_dcShellNetProcess);

            //Powerups
            _collisionProcess["Powerup-Mermaid"] = new CollisionProcess(_dcPowerupMermaidProcess);
            _collisionProcess["Powerup-DivingBell"] = new CollisionProcess(_dcPowerupDivingBellProcess);
            _collisionProcess["Powerup-DepthCharge"] = new CollisionProcess(_dcPowerupDepthChargeProcess);
            _collisionProcess["Powerup-Dolphin"] = new CollisionProcess(_dcPowerupDolphinProcess);
            _collisionProcess["Powerup-Ichty"] = new CollisionProcess(_dcPowerupIchtyProcess);
        }
        /// <summary>
        /// Keeps the EXPLODE clip if a mine already started it; otherwise the death-suit clip
        /// plays.
        /// </summary>
        private void Death()
        {
            if (diveyAnimator.activeClip != DiveyAnimator.AnimatorClip.EXPLODE)
            {
                diveyAnimator.Play(DiveyAnimator.AnimatorClip.DEATHSUIT);
            }
            _effectTime = -1;
            _deathEventFired = true;
            // Passing null runs the current effect's End callback, not SuddenEnd, and leaves no
            // effect installed.
            ActivateEffect(ref diveyController, null);
            BGM.instance.airIndicator.Stop();
            // The drowning sound depends on the selected player: selection 0 gets one clip, every
            // other value gets the other.
            if (GameDataManager.instance.playerSelection == 0)
                SFX.instance.PlayOneShot("SFX_Drown");
            else
                SFX.instance.PlayOneShot("SFX_DrownJayne");
            // Saves stats and shows the end menu. After that, all tweens are killed, the diver is
            // stopped and the controller disabled, and powerups and stuck enemies are cleared.
            SavePlayerStats();
            UI.instance.ShowEndGameMenu = true;
            HOTween.Kill();
            UI.instance.AirPercentage = 0f;
            diveyController.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            diveyController.settings.UDMovementFactor = Settings._OFF;
            diveyController.settings.LRMovementFactor = Settings._OFF;
            diveyController.settings.moveDirection = Vector2.zero;
            diveyController.enabled = false;
            powerup.Reset();
            stickies.RemoveAll();
        }
        /// <summary>
        /// Raises the stored best depth and best time only when this run beat them, and always
        /// stores this run's depth and duration.
        /// </summary>
        private void SavePlayerStats()
        {
            if (GameDataManager.instance.MaximumDepthAchieved < diveyController.data.depth)
            {
                GameDataManager.instance.MaximumDepthAchieved = diveyController.data.depth;
            }
            if (GameDataManager.instance.MaximumTimeAchieved < diveyController.data.timeLapsed)
            {
                GameDataManager.instance.MaximumTimeAchieved = diveyController.data.timeLapsed;
            }
            PlayerPrefsX.Float["LastGameDepth"] = diveyController.data.depth;
            PlayerPrefsX.Float["GameDuration"] = diveyController.data.timeLapsed;
        }

        /// <summary>
        /// Clears the death flag on each level load so the new level starts alive.
        /// </summary>
        private void OnLevelWasLoaded(int level)
        {
            _deathEventFired = false;
        }

        /// <summary>
        /// Clears the death flag, restores the idle clip, fills air back to airStart and re-enables
        /// movement and the controller.
        /// </summary>
        public void Continue()
        {
            _deathEventFired = false;
            diveyAnimator.Stop();
            diveyAnimator.Play(DiveyAnimator.AnimatorClip.IDLE);
            UI.instance.ShowEndGameMenu = false;
            diveyController.settings.air = diveyController.settings.airStart;
            diveyController.settings.UDMovementFactor = Settings._ON;
            diveyController.settings.LRMovementFactor = Settings._ON;
            diveyController.enabled = true;
        }

        public void QuitToMainMenu() {
            EndGame();
        }

        /// <summary>
        /// Loads the named scene with Application.LoadLevel.
        /// </summary>
        public void EndGame()
        {
            Application.LoadLevel("DJPO_LoadingBackToMainMenu");
        }

        //Checks for events and triggers when necessary
        private void Update()
        {
            //Base game end game
            if (diveyController.settings.air <= 0 && !_deathEventFired)
            {
                // Air at or below zero triggers Death once; the handlers that kill outright set
                // air to -1 to reach this check.
                Death();
            }

            //Back up end game
            if (diveyController.settings.life <= 0 && !_deathEventFired)
            {
                Death();
            }
            // While the global advertisement timer is positive and the diver has life left, it
            // counts down; the frame it reaches zero, sharkCage is set to 2.
            if (GlobalVariables.advertisementTime > 0f && diveyController.settings.life > 0)
            {
                GlobalVariables.advertisementTime -= Time.deltaTime;
                if (GlobalVariables.advertisementTime <= 0f)
                {
                    GameDataManager.instance.sharkCage = 2;
                }
            }
            // The helpers are ticked before the death check, so detached enemies keep drifting and
            // timers keep running after death.
            stickies.Process();
            expelShell.Process();
            powerup.Process();

            if (_deathEventFired)
                return;
            //Effect end logic
            if (_effectTime > 0)
            {
                _timeLapse += Time.deltaTime;
                if (_timeLapse >= _effectTime)
                {
                    ActivateEffect(ref diveyController, null);
                }
            }
            // The float clip plays while diveSpeed is positive and stops otherwise.
            if (diveyController.settings.diveSpeed > 0f)
            {
                diveyAnimator.Play(DiveyAnimator.AnimatorClip.FLOAT);
            }
            else
            {
                diveyAnimator.Stop(DiveyAnimator.AnimatorClip.FLOAT);
            }

            // The low-air warning starts below 2 and stops above 2; at exactly 2 it stays in its
            // current state.
            if (diveyController.settings.air < 2 && !BGM.instance.airIndicator.isPlaying)
            {
                BGM.instance.airIndicator.Play();
            }
            else if (diveyController.settings.air > 2 && BGM.instance.airIndicator.isPlaying)
            {
                BGM.instance.airIndicator.Stop();
            }


        }

        //Ends the current effect and activates the given one
        private void ActivateEffect(ref DiveyController diveyController, Effect newEffect, float time)
        {
            // Replacing an effect with another runs the old one's SuddenEnd; replacing it with
            // null runs End. For example, a turtle hit during a jellyfish shock runs the shock's
            // SuddenEnd, then the turtle's Start.
            if (currentEffect != null)
            {
                if (newEffect != null)
                    currentEffect.SuddenEnd(ref diveyController);
                else
                    currentEffect.End(ref diveyController);
            }
            // The new effect, its time and a zeroed timer are set before Start runs.
            currentEffect = newEffect;
            _effectTime = time;
            _timeLapse = 0;
            if (currentEffect != null)
                currentEffect.Start(ref diveyController);
        }

        private void ActivateEffect(ref DiveyController diveyController, Effect newEffect)
        {
            // -1 means the effect does not expire by itself; only a later ActivateEffect call ends
            // it.
            ActivateEffect(ref diveyController, newEffect, -1);
        }

        //Handles collisions for this game object by the tag of the other object.
        private void OnTriggerEnter2D(Collider2D other)
        {
            // Tags with no handler are ignored and their colliders stay enabled.
            if (!_collisionProcess.ContainsKey(other.tag))
                return;
            CollisionProcess cp = _collisionProcess[other.tag];
            if (cp != null)
            {
                // The collider is disabled before its handler runs so the same object cannot
                // trigger again; Stickies.Add and the nautilus handler switch it back on.
                other.enabled = false;
                cp(ref diveyController, other);
            }
        }

        //Experience collision effects depend on the game object that was collided with

        private static void _dcAirBubbleProcess(ref DiveyController dc, Collider2D other)
        {
            // Adds the Bubble's air amount and destroys the bubble.
            dc.settings.terminalVelocityUp = Settings._TVUP;
            dc.settings.air += other.GetComponent<Bubble>().air;
            SFX.instance.PlayOneShot("SFX_Bubble");
            Destroy(other.gameObject);
            SFX.instance.Play("AirLarge");
        }
        private static void _dcShellProcess(ref DiveyController dc, Collider2D other)
        {
            // Adds one shell to the carried count and destroys the pickup.
            dc.data.shellCount++;
            SFX.instance.PlayOneShot("SFX_Shell");
            Destroy(other.gameObject);
        }
        private void _dcAirTankProcess(ref DiveyController dc, Collider2D other)
        {
            // Adds a fixed 10 air and scales the current motion by inheritDiveySpeed.
            dc.settings.terminalVelocityUp = Settings._TVUP;
            dc.settings.air += 10f;
            dc.settings.moveDirection *= settings.airTank.inheritDiveySpeed;
            Destroy(other.gameObject);
        }
        private void _dcCrabProcess(ref DiveyController dc, Collider2D other)
        {
            // Takes the crab's air, detaches every stuck enemy and plays the hurt feedback and the
            // crab's animation.
            dc.settings.air -= settings.crab.airLost;
            stickies.RemoveAll();
            diveyAnimator.Play(DiveyAnimator.AnimatorClip.HURT);
            diveyAnimator.Stop(DiveyAnimator.AnimatorClip.HURT);
            SFX.instance.PlayOneShot("SFX_Hurt");
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();
            SFX.instance.PlayOneShot("SFX_Crab");
        }
        private void _dcJurassicCrabProcess(ref DiveyController dc, Collider2D other)
        {
            // Like a crab, but also switches off any powerup before taking air.
            stickies.RemoveAll();
            powerup.Reset();
            dc.settings.air -= settings.jurassicCrab.airLost;
            diveyAnimator.Play(DiveyAnimator.AnimatorClip.HURT);
            diveyAnimator.Stop(DiveyAnimator.AnimatorClip.HURT);
            SFX.instance.PlayOneShot("SFX_Hurt");
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();
        }
        private void _dcUrchinProcess(ref DiveyController dc, Collider2D other)
        {
            // Air at -1 makes Update call Death; the urchin death particles spawn at the diver.
            dc.settings.air = -1f;
            stickies.RemoveAll();
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();
            other.GetComponent<EnemyActivateAnim>().Play();
            Instantiate(settings.FX_DeathUrchin, dc.transform.position, Quaternion.identity);
        }
        private void _dcJurassicUrchinProcess(ref DiveyController dc, Collider2D other)
        {
            // Also switches off powerups before killing the diver through air.
            stickies.RemoveAll();
            powerup.Reset();
            dc.settings.air = -1f;
            other.GetComponent<EnemyActivateAnim>().Play();
        }
        private void _dcSharkProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();

            // Picks the hurt clip from life before it is decremented: 2 or less plays the suit
            // clip.
            if (dc.settings.life <= 2)
            {
                diveyAnimator.Play(DiveyAnimator.AnimatorClip.HURTSUIT);
            }
            else
            {
                diveyAnimator.Play(DiveyAnimator.AnimatorClip.HURT);
            }
            SFX.instance.PlayOneShot("SFX_Hurt");

            dc.settings.life--;
            UI.instance.Life = dc.settings.life;
            // The cage visuals change only when the new life is 4, 3 or 2. From 5 to 4 the good
            // cage is shown and the armoured one hidden; 4 to 3 swaps good for broken; 3 to 2
            // hides the broken cage.
            switch (dc.settings.life)
            {
                case 4:
                    {
                        GameObject sharkCage = GameObject.Find("SharkCage");
                        if (sharkCage)
                        {
                            Transform trans = sharkCage.transform.FindChild("DiveyCageFrontGood");
                            trans.gameObject.renderer.enabled = true;

                            trans = sharkCage.transform.FindChild("DiveyCageBackGood");
                            trans.gameObject.renderer.enabled = true;

                            trans = sharkCage.transform.FindChild("DiveyCageFrontArmoured");
                            trans.gameObject.renderer.enabled = false;

                            trans = sharkCage.transform.FindChild("DiveyCageBackArmoured");
                            trans.gameObject.renderer.enabled = false;
                        }
                    }
                    break;
                case 3:
                    {
                        GameObject sharkCage = GameObject.Find("SharkCage");
                        if (sharkCage)
                        {
                            Transform trans = sharkCage.transform.FindChild("DiveyCageFrontGood");
                            trans.gameObject.renderer.enabled = false;

                            trans = sharkCage.transform.FindChild("DiveyCageBackGood");
                            trans.gameObject.renderer.enabled = false;

                            trans = sharkCage.transform.FindChild("DiveyCageFrontBroken");
                            trans.gameObject.renderer.enabled = true;

                            trans = sharkCage.transform.FindChild("DiveyCageBackBroken");
                            trans.gameObject.renderer.enabled = true;
                        }
                    }
                    break;
                case 2:
                    {
                        GameObject sharkCage = GameObject.Find("SharkCage");
                        if (sharkCage)
                        {
                            Transform trans = sharkCage.transform.FindChild("DiveyCageFrontBroken");
                            trans.gameObject.renderer.enabled = false;

                            trans = sharkCage.transform.FindChild("DiveyCageBackBroken");
                            trans.gameObject.renderer.enabled = false;
                        }
                    }
                    break;
            }

            // After the bite, the shark moves away from the diver, plays its animation and leaves
            // its patrol.
            other.GetComponent<Shark>().Bite();
            other.GetComponent<Shark>().EscapeFrom(dc.transform);
            other.GetComponent<EnemyActivateAnim>().Play();
            other.GetComponent<PatrollingEnemy>().LeavePatrol();
        }
        private void _dcNautilusProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();

            // The nautilus stays in play: its collider is re-enabled on the configured layer.
            other.enabled = true;
            other.gameObject.layer = LayerMask.NameToLayer(settings.nautilus.setLayerAfterCollide);

            // Pushes the diver directly away from the nautilus and blocks sideways steering for
            // LRMovementDelay seconds; End turns steering back on.
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) => { _dc.settings.moveDirection = (_dc.transform.position - other.transform.position).normalized * settings.nautilus.bounceForce; _dc.settings.LRMovementFactor = Settings._OFF; _dc.settings.terminalVelocityUp = settings.nautilus.SetTerminalUp; },
                (ref DiveyController _dc) => { _dc.settings.LRMovementFactor = Settings._ON; },
                (ref DiveyController _dc) => { HOTween.Kill(); _dc.settings.LRMovementFactor = Settings._ON; }
            ), settings.nautilus.LRMovementDelay);

            diveyAnimator.Play(DiveyAnimator.AnimatorClip.HURT);
            SFX.instance.PlayOneShot("SFX_Hurt");
            other.GetComponent<PatrollingEnemy>().LeavePatrol();
            other.GetComponent<Nautilus>().EscapeFrom(dc.transform);

            // Expels part of the carried shells toward the nautilus: 0.5 of 6 shells sends 3.
            expelShell.Expel(Mathf.RoundToInt(settings.nautilus.expelPercentage * dc.data.shellCount), dc.transform, other.transform, settings.nautilus.attractSpeed);
        }
        private void _dcEelProcess(ref DiveyController dc, Collider2D other)
        {
            // Setting air to -1 leads to Death on the next Update.
            dc.settings.air = -1f;
            stickies.RemoveAll();
            other.GetComponent<EnemyActivateAnim>().Play();
        }
        private void _dcRexProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            powerup.Reset();
            dc.settings.air = -1f;
            other.GetComponent<EnemyActivateAnim>().Play();
            // Also spawns the general death particles at the diver.
            Instantiate(settings.FX_Death, dc.transform.position, Quaternion.identity);
        }
        private void _dcMineProcess(ref DiveyController dc, Collider2D other)
        {
            // The EXPLODE clip set here is one that Death leaves in place; the explosion particles
            // spawn at the mine, which is then destroyed.
            dc.settings.air = -1f;
            stickies.RemoveAll();
            powerup.Reset();
            diveyAnimator.Play(DiveyAnimator.AnimatorClip.EXPLODE);
            SFX.instance.PlayOneShot("SFX_MineExplode");
            Instantiate(settings.mine.FX_MineExplode, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
        }
        private void _dcMegaMineProcess(ref DiveyController dc, Collider2D other)
        {
            // Same as a mine, with the larger explosion prefab and sound.
            dc.settings.air = -1f;
            stickies.RemoveAll();
            powerup.Reset();
            diveyAnimator.Play(DiveyAnimator.AnimatorClip.EXPLODE);
            SFX.instance.PlayOneShot("SFX_MineExplodeMega");
            Instantiate(settings.mine2.FX_MineExplodeMega, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
        }
        private void _dcJellyfishProcess(ref DiveyController dc, Collider2D other)
        {
            // Stops and freezes the diver for stunTime with the shock clip. End and SuddenEnd
            // restore movement and play the jellyfish's animation.
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) => { _dc.settings.moveDirection = Vector2.zero; _dc.settings.LRMovementFactor = Settings._OFF; _dc.settings.UDMovementFactor = Settings._OFF; diveyAnimator.Play(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Play("SFX_Shock"); },
                (ref DiveyController _dc) => { diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); },
                (ref DiveyController _dc) => { HOTween.Kill(); diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
            ), settings.jellyfish.stunTime);
            // Stuck enemies are detached after the stun is installed.
            stickies.RemoveAll();
            SFX.instance.Play("Jelly");
        }

        private void _dcGlowJellyfishProcess(ref DiveyController dc, Collider2D other)
        {
            // The glowing variant also switches off powerups and uses the jurassic stun time.
            stickies.RemoveAll();
            powerup.Reset();
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) => { _dc.settings.moveDirection = Vector2.zero; _dc.settings.LRMovementFactor = Settings._OFF; _dc.settings.UDMovementFactor = Settings._OFF; diveyAnimator.Play(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Play("SFX_Shock"); },
                (ref DiveyController _dc) => { diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
                , (ref DiveyController _dc) => { HOTween.Kill(); diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
            ), settings.jurassicJellyfish.stunTime);
        }

        private void _dcShockrayProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            // Air is taken before the shock starts; the stun lasts stingray.stunTime.
            dc.settings.air -= settings.stingray.airLost;
            ActivateEffect(ref dc, new Effect(
            (ref DiveyController _dc) => { _dc.settings.moveDirection = Vector2.zero; _dc.settings.LRMovementFactor = Settings._OFF; _dc.settings.UDMovementFactor = Settings._OFF; diveyAnimator.Play(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Play("SFX_Shock"); },
            (ref DiveyController _dc) => { diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
            , (ref DiveyController _dc) => { HOTween.Kill(); diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
            ), settings.stingray.stunTime);

        }
        private void _dcGlowShockrayProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            powerup.Reset();
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) => { _dc.settings.moveDirection = Vector2.zero; _dc.settings.LRMovementFactor = Settings._OFF; _dc.settings.UDMovementFactor = Settings._OFF; diveyAnimator.Play(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Play("SFX_Shock"); },
                (ref DiveyController _dc) => { diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
                , (ref DiveyController _dc) => { HOTween.Kill(); diveyAnimator.Stop(DiveyAnimator.AnimatorClip.SHOCK); SFX.instance.Stop(); _dc.settings.LRMovementFactor = Settings._ON; _dc.settings.UDMovementFactor = Settings._ON; other.gameObject.GetComponent<EnemyActivateAnim>().Play(); }
            ), settings.jurassicRay.stunTime);
            // Here the air is taken after the stun is installed, using the jurassic values.
            dc.settings.air -= settings.jurassicRay.airLost;
        }
        private void _dcTurtleProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();
            // Bounces the diver away from the turtle and blocks sideways steering for
            // LRMovementDelay seconds; only steering is restored at the end.
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) =>
                {
                    _dc.settings.moveDirection = (_dc.transform.position - other.transform.position).normalized * settings.turtle.bounceForce;
                    _dc.settings.LRMovementFactor = Settings._OFF;
                    _dc.settings.terminalVelocityUp = settings.turtle.SetTerminalUp;
                },
                (ref DiveyController _dc) => { _dc.settings.LRMovementFactor = Settings._ON; },
                (ref DiveyController _dc) => { HOTween.Kill(); _dc.settings.LRMovementFactor = Settings._ON; }
            ), settings.turtle.LRMovementDelay);
        }
        private void _dcJurassicTurtleProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            powerup.Reset();
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();
            // Same bounce with the jurassic turtle values, after switching off powerups.
            ActivateEffect(ref dc, new Effect(
                (ref DiveyController _dc) =>
                {
                    _dc.settings.moveDirection = (_dc.transform.position - other.transform.position).normalized * settings.jurassicTurtle.bounceForce;
                    _dc.settings.LRMovementFactor = Settings._OFF;
                    _dc.settings.terminalVelocityUp = settings.jurassicTurtle.SetTerminalUp;
                },
                (ref DiveyController _dc) => { _dc.settings.LRMovementFactor = Settings._ON; },
                (ref DiveyController _dc) => { HOTween.Kill(); _dc.settings.LRMovementFactor = Settings._ON; }
            ), settings.jurassicTurtle.LRMovementDelay);
        }
        private void _dcSquidProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();

            // Freezes the diver, parents it to the squid and tweens the squid along its up axis,
            // so the diver is carried: 20 * 0.5 = 10 units in 0.5 seconds.
            ActivateEffect(ref dc, new Effect((ref DiveyController _dc) =>
            {
                SFX.instance.PlayOneShot("SFX_Swipe");
                _dc.settings.moveDirection = Vector2.zero;
                _dc.settings.LRMovementFactor = Settings._OFF;
                _dc.settings.UDMovementFactor = Settings._OFF;
                _dc.settings.terminalVelocityUp = Settings._TVUP;
                _dc.transform.parent = other.transform;
                HOTween.To(other.transform, settings.squid.duration, new TweenParms().Prop("position", other.transform.position + (other.transform.up * settings.squid.thrustSpeed * settings.squid.duration)).Ease(EaseType.Linear));
            }, (ref DiveyController _dc) =>
            {
                // Unparents the diver and launches it along the squid's up axis at thrustSpeed
                // before destroying the squid.
                _dc.transform.parent = null;
                _dc.settings.moveDirection = other.transform.up * settings.squid.thrustSpeed;

                _dc.settings.LRMovementFactor = Settings._ON;
                _dc.settings.UDMovementFactor = Settings._ON;

                Destroy(other.gameObject);
            }, (ref DiveyController _dc) =>
            {
                // When cut short, the tween is killed and the diver unparented without the launch.
                HOTween.Kill();
                _dc.transform.parent = null;
                _dc.settings.LRMovementFactor = Settings._ON;
                _dc.settings.UDMovementFactor = Settings._ON;
                Destroy(other.gameObject);
            }), settings.squid.duration);
        }
        private void _dcJurassicSquidProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            powerup.Reset();
            other.gameObject.GetComponent<EnemyActivateAnim>().Play();

            // Same carry and launch with the jurassic squid values, after switching off powerups.
            ActivateEffect(ref dc, new Effect((ref DiveyController _dc) =>
            {
                SFX.instance.PlayOneShot("SFX_Swipe");
                _dc.settings.moveDirection = Vector2.zero;
                _dc.settings.LRMovementFactor = Settings._OFF;
                _dc.settings.UDMovementFactor = Settings._OFF;
                _dc.settings.terminalVelocityUp = Settings._TVUP;
                _dc.transform.parent = other.transform;
                HOTween.To(other.transform, settings.jurassicSquid.duration, new TweenParms().Prop("position", other.transform.position + (other.transform.up * settings.jurassicSquid.thrustSpeed * settings.jurassicSquid.duration)).Ease(EaseType.Linear));
            }, (ref DiveyController _dc) =>
            {
                _dc.transform.parent = null;
                _dc.settings.moveDirection = other.transform.up * settings.jurassicSquid.thrustSpeed;

                _dc.settings.LRMovementFactor = Settings._ON;
                _dc.settings.UDMovementFactor = Settings._ON;

                Destroy(other.gameObject);
            }, (ref DiveyController _dc) =>
            {
                HOTween.Kill();
                _dc.transform.parent = null;
                _dc.settings.LRMovementFactor = Settings._ON;
                _dc.settings.UDMovementFactor = Settings._ON;
                Destroy(other.gameObject);
            }), settings.jurassicSquid.duration);
        }
        private void _dcBlowfishProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            ActivateEffect(ref dc, new Effect((ref DiveyController _dc) =>
            {
                // Eases the steering factor from its current value to -1 over easeIn, reversing
                // left and right; the blowfish is destroyed at once.
                HOTween.To(_dc.settings, settings.blowfish.easeIn, new TweenParms().Prop("LRMovementFactor", -1f).Ease(EaseType.EaseInQuad));
                Destroy(other.gameObject);
            }, (ref DiveyController _dc) => { HOTween.Kill(); HOTween.To(_dc.settings, settings.blowfish.easeOut, new TweenParms().Prop("LRMovementFactor", Settings._ON).Ease(EaseType.EaseInQuad)); },
            (ref DiveyController _dc) => { HOTween.Kill(); _dc.settings.LRMovementFactor = Settings._ON; }), settings.blowfish.inverseSteeringDuration + settings.blowfish.easeIn + settings.blowfish.easeOut);
        }
        private void _dcStickyJellyfishProcess(ref DiveyController dc, Collider2D other)
        {
            // The sticky variants only attach; Stickies handles stuns, air drain and urchin kills.
            stickies.Add(other, Stickies.StickiesType.JELLYFISH);
        }
        private void _dcStickyShockrayProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.Add(other, Stickies.StickiesType.STINGRAY);
        }
        private void _dcStickyUrchinProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.Add(other, Stickies.StickiesType.URCHIN);
        }
        private void _dcStickyCrabProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.Add(other, Stickies.StickiesType.CRAB);
        }
        private void _dcShellNetProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            // Passes the carried shell count to the UI, then empties it.
            UI.instance.UnloadShell(dc.data.shellCount);
            dc.data.shellCount = 0;
            Instantiate(settings.shellNet.FX_Sparkle, other.transform.position, Quaternion.identity);
            SFX.instance.PlayOneShot("SFX_ShellNet");
            Destroy(other.gameObject);
            SFX.instance.Play("ShellNet");
        }
        private void _dcPowerupMermaidProcess(ref DiveyController dc, Collider2D other)
        {
            // Blocks vertical input for delay seconds while the mermaid power starts.
            ActivateEffect(ref dc, new Effect((ref DiveyController _dc) => { _dc.settings.moveDirection = Vector2.zero; _dc.settings.UDMovementFactor = Settings._OFF; },
                (ref DiveyController _dc) => { _dc.settings.UDMovementFactor = Settings._ON; },
                (ref DiveyController _dc) => { HOTween.Kill(); _dc.settings.UDMovementFactor = Settings._ON; }), powerup.mermaidPower.delay);
            stickies.RemoveAll();
            Destroy(other.gameObject);
            powerup.Enable(Powerup.Power.MERMAID, true);
        }
        private void _dcPowerupDivingBellProcess(ref DiveyController dc, Collider2D other)
        {
            // Detaches stuck enemies, destroys the pickup and switches on the diving bell; any
            // other active power is turned off first.
            stickies.RemoveAll();
            Destroy(other.gameObject);
            powerup.Enable(Powerup.Power.DIVING_BELL, true);
        }
        private void _dcPowerupDepthChargeProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            Destroy(other.gameObject);
            powerup.Enable(Powerup.Power.DEPTH_CHARGE, true);
        }
        private void _dcPowerupDolphinProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            Destroy(other.gameObject);
            powerup.Enable(Powerup.Power.DOLPHIN, true);
        }
        private void _dcPowerupIchtyProcess(ref DiveyController dc, Collider2D other)
        {
            stickies.RemoveAll();
            Destroy(other.gameObject);
            powerup.Enable(Powerup.Power.ICHTY, true);
        }
    }
}
