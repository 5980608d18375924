/*
 * Breaks a shelf in stages, using health that starts at 2. Knife hits arrive through
 * EventManager.onNewThrust while the shelf is enabled and apply the knife damage. Bullets call
 * BulletBreak with 1.5 damage. Child 0 is the intact shelf, child 1 the broken one, and children 2
 * and 3 the two crashed pieces. Each child of child 4 holds a ParticleSystem under its first
 * child. Each break swaps which children are active, places the new pieces at the old pose, plays
 * particles, reports to gameManager.BoomSpawnPoints and may end with EventManager.KnifeNeedFall.
 * Restart returns the shelf to the intact state.
 */
using UnityEngine;

public class BoomShelfControl : MonoBehaviour, IBoomCrashedObjects
{
    #region SerializedData

    #endregion SerializedData

    #region PrivateVars

    enum ShelfStage
    {
        Full,
        Broked,
        Crached,
        Destroy
    }

    float health;
    Collider[] childColliders;
    GameObject[] childGameObjects;
    ParticleSystem[] particles;
    Transform thisTransform;
    GameManager gameManager;

    bool inited;
    ShelfStage shelfStage;

    #endregion PrivateVars

    #region UnityMethods
    void Awake()
    {
        // Stages are reset before Init. Init runs its body only once because of the inited guard,
        // so later Restart calls reuse the cached children.
        ResetStages();
        Init();
    }

    void Init()
    {
        if (inited)
        {
            return;
        }

        thisTransform = transform;
        childColliders = GetComponentsInChildren<Collider>(true);
        gameManager = ServiceProvider.GameManager;

        childGameObjects = new GameObject[thisTransform.childCount];
        for (int i = 0; i < thisTransform.childCount; i++)
        {
            childGameObjects[i] = thisTransform.GetChild(i).gameObject;
        }

        // Needs at least five children, and the fifth child needs at least three children, because
        // EmitParticles uses particle indices 0 to 2.
        particles = new ParticleSystem[childGameObjects[4].transform.childCount];
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i] = childGameObjects[4].transform.GetChild(i).GetChild(0).GetComponent<ParticleSystem>();
        }

        inited = true;
    }
    #endregion UnityMethods
    #region PublicMethods

    void OnEnable()
    {
        EventManager.onNewThrust += OnNewThrust;
    }
    void OnDisable()
    {
        EventManager.onNewThrust -= OnNewThrust;
    }

    public void Restart()
    {
        ResetStages();
        Init();
        // Only the four shelf children are toggled; child 4, which holds the particles, keeps its
        // state.
        childGameObjects[0].SetActive(true);
        childGameObjects[1].SetActive(false);
        childGameObjects[2].SetActive(false);
        childGameObjects[3].SetActive(false);
    }
    #endregion PublicMethods

    #region PrivateMethods

    void ResetStages()
    {
        health = 2f;
        shelfStage = ShelfStage.Full;
    }

    /// <summary>
    /// Reacts only when the thrust collider is one of this shelf's own child colliders. The search
    /// includes inactive children because Init collected them with GetComponentsInChildren(true).
    /// </summary>
    void OnNewThrust(ref Collider col, bool flag)
    {
        foreach (var c in childColliders)
        {
            if (c == col)
            {
                Break(gameManager.GetKnifeWeightDamage(), col);
            }
        }
    }

    public void BulletBreak()
    {
        // Bullets affect only an intact or crashed shelf. A first bullet takes health from 2 to
        // 0.5 and leaves the shelf Broked, so further bullets are then ignored.
        if (shelfStage != ShelfStage.Full && shelfStage != ShelfStage.Crached)
        {
            return;
        }

        Break(1.5f);
    }

    public void Break(float damage, Collider col = null)
    {
        if (!inited)
        {
            return;
        }

        // A damage of exactly 2 is replaced by 1 or 3 with equal chance, since the integer
        // Random.Range excludes its upper bound. Starting from health 2, a roll of 1 leaves 1 and
        // breaks the shelf; a roll of 3 leaves -1 and sends an intact shelf straight to the
        // crashed pieces.
        damage = damage == 2 ? Random.Range(0, 2) == 0 ? 1 : 3: damage;

        health -= damage;
        if (health > 0)
        {
            childGameObjects[1].transform.position = childGameObjects[0].transform.position;
            childGameObjects[1].transform.rotation = childGameObjects[0].transform.rotation;

            childGameObjects[0].SetActive(false);
            childGameObjects[1].SetActive(true);

            EmitParticles(0, 0);

            shelfStage = ShelfStage.Broked;
            // A position is passed only for damage 10 or 1.5; any other damage passes
            // Vector3.zero.
            gameManager.BoomSpawnPoints(10, damage == 10 || damage == 1.5f ? childGameObjects[0].transform.position : Vector3.zero);
        }
        else
        {
            childGameObjects[0].SetActive(false);
            childGameObjects[1].SetActive(false);
            // Health is at or below zero here, so the crashed pieces take the pose of whichever
            // shelf model was showing.
            if (shelfStage == ShelfStage.Full)
            {
                childGameObjects[2].transform.position = childGameObjects[0].transform.position;
                childGameObjects[2].transform.rotation = childGameObjects[0].transform.rotation;

                childGameObjects[3].transform.position = childGameObjects[0].transform.position;
                childGameObjects[3].transform.rotation = childGameObjects[0].transform.rotation;

                childGameObjects[2].SetActive(true);
                childGameObjects[3].SetActive(true);

                gameManager.BoomSpawnPoints(10, damage == 10 || damage == 1.5f ? childGameObjects[0].transform.position : Vector3.zero);
                shelfStage = ShelfStage.Crached;

                // Without a collider, all particles are stopped and the method returns before
                // KnifeNeedFall.
                if (col == null)
                {
                    StopParticles();
                    return;
                }
                else
                {
                    EmitParticles(0, 0);
                    Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.BoomBoard();
                }
            }
            else if (shelfStage == ShelfStage.Broked)
            {
                childGameObjects[2].transform.position = childGameObjects[1].transform.position;
                childGameObjects[2].transform.rotation = childGameObjects[1].transform.rotation;

                childGameObjects[3].transform.position = childGameObjects[1].transform.position;
                childGameObjects[3].transform.rotation = childGameObjects[1].transform.rotation;

                childGameObjects[2].SetActive(true);
                childGameObjects[3].SetActive(true);

                gameManager.BoomSpawnPoints(10, damage == 10 || damage == 1.5f ? childGameObjects[1].transform.position : Vector3.zero);
                shelfStage = ShelfStage.Crached;
                if (col == null)
                {
                    StopParticles();
                    return;
                }
                else
                {
                    EmitParticles(0, 1);
                    Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.BoomBoard();
                }
            }
            else if (shelfStage == ShelfStage.Crached || shelfStage == ShelfStage.Destroy)
            {
                gameManager.BoomSpawnPoints(10, damage == 10 || damage == 1.5f ? childGameObjects[2].transform.position : Vector3.zero);
                shelfStage = ShelfStage.Destroy;
                // A bullet hides both crashed pieces and plays particles 1 and 2 at their poses.
                if (damage == 1.5f)
                {
                    childGameObjects[2].SetActive(false);
                    childGameObjects[3].SetActive(false);
                    EmitParticles(1, 2);
                    EmitParticles(2, 3);
                    return;
                }
                else if (col == null)
                {
                    StopParticles();
                    return;
                }
                else
                {
                    // A knife hit hides only the piece it struck and plays the particle slot that
                    // matches that piece.
                    col.gameObject.SetActive(false);
                    if (childGameObjects[2] == col.gameObject)
                    {
                        EmitParticles(1, 2);
                    }
                    else
                    {
                        EmitParticles(2, 3);
                    }
                }
            }
            // Reached only on the final-stage paths that had a collider and did not return early.
            EventManager.KnifeNeedFall();
        }
    }

    void SetBasePositions()
    {
        childGameObjects[1].transform.position = childGameObjects[0].transform.position;
        childGameObjects[2].transform.position = childGameObjects[0].transform.position;
        childGameObjects[3].transform.position = childGameObjects[0].transform.position;
    }

    void StopParticles()
    {
        foreach (var p in particles)
        {
            p.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
    }

    void EmitParticles(int baseIndex, int setIndex)
    {
        // Moves the particle system's parent, not the system itself, to the chosen child's pose
        // before playing.
        particles[baseIndex].transform.parent.position = childGameObjects[setIndex].transform.position;
        particles[baseIndex].transform.parent.rotation = childGameObjects[setIndex].transform.rotation;
        particles[baseIndex].Play();
    }
    #endregion PrivateMethods
}
