/*
 * Runs a level while the play screen is active. OnEnable builds the level from
 * levelsScriptable.levelList[CurrentLevel], sets up its health bar and builds the in-play deck.
 * Update drains the bar, ends the level in fail or victory, shakes the camera and starts donut
 * spawns. DonutCompleted adds score and health. OnDisable removes the level and spawned donuts so
 * the next enable starts fresh. CurrentLevel is static and is written by the fail and victory
 * screens before they switch back here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StatePlay : Process
{
    public static StatePlay InstanceStatePlay;
    public static int CurrentLevel; // Current Level instantiate
    public float Score;     // Score of the level
    public int nbDonutsOnScene;     // Number of Donuts on scene
    public float isShaking;

    public Levels levelsScriptable;
    public RandomSpawnerDonuts spawnerDonuts;
    public TextMeshProUGUI textLevel;
    public GameObject Deck;
    void Awake()
    {
        InstanceStatePlay = this;
        // Camera position and cookie scale are captured once here and restored later by Update and
        // OnEnable; the scene needs an object tagged Cookie.
        originalCameraPos = Camera3D.transform.localPosition;
        cookie = GameObject.FindGameObjectWithTag("Cookie");
        initScale = cookie.transform.localScale;
    }
    void OnEnable()
    {
        // InstantiateDeck never yields except by yield break, so it completes during this call.
        StartCoroutine(InstantiateDeck());
        cookie.transform.localScale = initScale;
        // Parented to this object rather than to CenterOfScene, so the clearing loop below leaves
        // it alone, and OnDisable removes it.
        newLevel = Instantiate(levelsScriptable.levelList[CurrentLevel].prefab, CenterOfScene.position, CenterOfScene.rotation, transform);
        healthStart = levelsScriptable.levelList[CurrentLevel].healthStart;
        healthTimer = levelsScriptable.levelList[CurrentLevel].healthTimer;
        // An Image fill runs from 0 to 1, so healthStart acts as a fraction of a full bar.
        HealthBar.fillAmount = healthStart;
        nbDonutsOnScene = levelsScriptable.levelList[CurrentLevel].nbDonutsOrigin;
        textLevel.text = "Level " + (CurrentLevel + 1).ToString();

        for (int i = 0; i < CenterOfScene.transform.childCount; i++)
        {
            Destroy(CenterOfScene.transform.GetChild(i).gameObject);
        }
    }
    void OnDisable()
    {
        Destroy(newLevel);
        Score = 0;
        nbDonutsOnScene = 0;
        // Resetting canSpawn lets the first spawn start right away on the next play.
        canSpawn = true;

        // GetComponentsInChildren includes the spawner's own transform, hence the check; every
        // other transform it returns is destroyed.
        foreach (Transform t in spawnerDonuts.GetComponentsInChildren<Transform>())
        {
            if (t.gameObject != spawnerDonuts.gameObject)
                Destroy(t.gameObject);
        }
    }

    void Update()
    {
        // Drains a full bar in healthTimer seconds: with healthStart 0.5 and healthTimer 60, the
        // bar is empty after 30 s and OnClickFail runs.
        HealthBar.fillAmount -= 1f / healthTimer * Time.deltaTime;
        if (HealthBar.fillAmount <= 0)
            OnClickFail();

        // Victory fires from 0.98 upward. Example: at 0.9, a donut worth 0.1 brings the bar to 1.0
        // and the level ends on the next frame.
        if (HealthBar.fillAmount >= .98f)
            OnClickVictory();

        // isShaking holds the time the shake ends. Until then, the camera jumps each frame to a
        // random point within shakeAmount of its rest position.
        if (isShaking > Time.time)
        {
            Debug.Log("shake");
            Camera3D.transform.localPosition = originalCameraPos + Random.insideUnitSphere * shakeAmount;
        }
        else
        {
            Camera3D.transform.localPosition = originalCameraPos;
        }

        if (gameObject.activeSelf)
        {
            // Spawning starts when the count drops below the level threshold, one donut at a time:
            // the spawner gives canSpawn back once it has placed its donut.
            if (nbDonutsOnScene < levelsScriptable.levelList[CurrentLevel].thresholdEnableSpawner && canSpawn)
            {
                StartCoroutine(spawnerDonuts.spawnDonut(levelsScriptable.levelList[CurrentLevel].randomTimeRange));
                canSpawn = false;
                Debug.Log("spawn + threshold : " + levelsScriptable.levelList[CurrentLevel].thresholdEnableSpawner.ToString());
            }
            else if (nbDonutsOnScene >= levelsScriptable.levelList[CurrentLevel].thresholdEnableSpawner)
            {
                StopCoroutine(spawnerDonuts.spawnDonut(levelsScriptable.levelList[CurrentLevel].randomTimeRange).ToString());
                Debug.Log("stop spawn");
                canSpawn = true;
            }
        }

    }

    public bool canSpawn = true;
    public float shakeAmount = 0.7f;

    public Camera Camera3D;
    public Collider GroundCollider;
    public Transform borderMin;
    public Transform borderMax;
    public Transform CenterOfScene;
    public Image HealthBar;
    public AudioSource BorderSound;

    float healthStart;
    float healthTimer;
    private bool isInstancied;
    private Vector3 originalCameraPos;

    // Set shake duration for camera shake
    public void SetcameraShakingDuration(float timeAmount, float shakeForce)
    {
        shakeAmount = shakeForce;
        // Calling again restarts the window from now and replaces the force; for example, (0.5,
        // 0.2) shakes by up to 0.2 units for half a second.
        isShaking = Time.time + timeAmount;
    }

    GameObject newLevel;

    // Instantiate deck on scene
    IEnumerator InstantiateDeck()
    {
        for (int i = 0; i < Deck.transform.childCount; i++)
        {
            Destroy(Deck.transform.GetChild(i).gameObject);
        }

        List<int> skillslist = SkillsManager.Instance.GetDeckSkillsIndex();
        // A null list means the editor's Deck is empty, so the play deck stays empty.
        if (skillslist is null)
            yield break;

        for (int i = 0; i < skillslist.Count; i++)
        {
            // Each stored index selects a SkillsList prefab. Cards are marked as in play with no
            // temporary deck zone, unlike the editor's Hand copies.
            GameObject obj = Instantiate(SkillsManager.Instance.SkillsList[skillslist[i]]);
            DraggableSkill skill = obj.GetComponent<DraggableSkill>();
            skill.SkillIndex = skillslist[i];
            obj.transform.SetParent(Deck.transform);
            obj.transform.localPosition = Vector3.zero;
            skill.TemporaryDeckZone = null;
            skill.IsPlaying = true;
        }
    }

    // Complete the Donut and add score and  health by collecting it
    public void DonutCompleted()
    {
        Score += levelsScriptable.levelList[CurrentLevel].donutScore;
        HealthBar.fillAmount += levelsScriptable.levelList[CurrentLevel].donutScore;
        // Lowers the on-scene count so Update can start a new spawn once it falls below
        // thresholdEnableSpawner.
        nbDonutsOnScene--;
    }

    public void OnClickVictory()
    {
        StateVictory.CurrentLevelPlayed = CurrentLevel;
        // Marks the level as done in the shared asset and refreshes its map cell. cells is filled
        // in StateLevel.Start, so the level map must have been shown once before this runs.
        levelsScriptable.levelList[CurrentLevel].isCompleted = true;
        StateLevel.InstanceStateLevel.cells[CurrentLevel].Refresh(CurrentLevel, true);
        StateMachine.Instance.SetState(StateMachine.STATE.VICTORY);
    }

    public void OnClickFail()
    {
        // Stored for the fail screen so its replay button can start this level again.
        StateFail.CurrentLevelPlayed = CurrentLevel;
        StateMachine.Instance.SetState(StateMachine.STATE.FAIL);
    }

    public void OnClickLevels()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }

    public GameObject cookie;

    Vector3 initScale;
}
