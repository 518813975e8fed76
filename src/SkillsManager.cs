/*
 * Runs the skill-deck editor. Cards that are not already in the Deck are spawned into the Hand,
 * and the energy left after paying for the Deck's cards is shown and checked. OnEnable rebuilds
 * the Hand, UpdateCost recomputes tmpEnergy, and Update tints the energy image from it.
 * onClickTitle lets the player leave only while that balance is not negative. During a drag,
 * SkillIsDrag and SkillIsDragged switch raycast blocking off and back on for the other cards, and
 * the static Instance lets the play state read the chosen deck through GetDeckSkillsIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillsManager : MonoBehaviour
{
    [Header("Skills card list")]
    public GameObject[] SkillsList;    // List of all skills

    [Header("Variables")]
    public GameObject Deck;            // Player's deck
    public GameObject Hand;            // Player's hand
    public GameObject TemporaryDeck;   // Player's temporary deck
    public int Energy;                 // Energy of the player
    /// <summary>
    /// Energy minus the summed cost of the Deck's cards. It stays 0 until UpdateCost first runs, so
    /// onClickTitle allows leaving before any card has been moved.
    /// </summary>
    private int tmpEnergy;             // Temporary energy of the player
    public Image EnergyImg;            // Image of the player's energy
    public TMP_Text EnergyText;        // Text of the player's energy
    /// <summary>
    /// Set in OnEnable, so it is only valid after this object has been enabled once.
    /// </summary>
    public static SkillsManager Instance;
    public GameObject CenterOfScene;

    [Header("Skills prefabs")]
    public GameObject SkillExplosion;

    public PhysicMaterial GroundMaterial;
    public GameObject SkillNappage;

    // Stop the other skills from blocking raycasts while one is dragged
    public void SkillIsDrag(Transform currentSKill)
    {
        // Only cards under Deck and Hand are covered. The dragged card keeps its own CanvasGroup
        // setting, and cards without a CanvasGroup are skipped.
        foreach (Transform skill in Deck.transform)
        {
            if (skill != currentSKill)
            {
                var skillCanvasgroup = skill.gameObject.GetComponent<CanvasGroup>();

                if (skillCanvasgroup != null)
                    skillCanvasgroup.blocksRaycasts = false;
            }
        }

        foreach (Transform skill in Hand.transform)
        {
            if (skill != currentSKill)
            {
                var skillCanvasgroup = skill.gameObject.GetComponent<CanvasGroup>();

                if (skillCanvasgroup != null)
                    skillCanvasgroup.blocksRaycasts = false;
            }
        }
    }

    // Let the other skills block raycasts again
    public void SkillIsDragged(Transform currentSKill)
    {
        foreach (Transform skill in Deck.transform)
        {
            if (skill != currentSKill)
            {
                var skillCanvasgroup = skill.gameObject.GetComponent<CanvasGroup>();
                if (skillCanvasgroup != null)
                    skillCanvasgroup.blocksRaycasts = true;
            }
        }

        foreach (Transform skill in Hand.transform)
        {
            if (skill != currentSKill)
            {
                var skillCanvasgroup = skill.gameObject.GetComponent<CanvasGroup>();

                if (skillCanvasgroup != null)
                    skillCanvasgroup.blocksRaycasts = true;
            }
        }
    }

    /// <summary>
    /// Shared buffer: each GetDeckSkillsIndex call clears and refills it and returns this same
    /// list, so a list a caller already holds changes on the next call.
    /// </summary>
    List<int> SkillsIndex = new List<int>(); // List contains all skills index of the player's deck

    // Return the skills index of the player's deck
    public List<int> GetDeckSkillsIndex()
    {
        Debug.Log("GetDeckSkillsIndex");
        SkillsIndex.Clear();

        for (int i = 0; i < Deck.transform.childCount; i++)
        {
            var skills = Deck.transform.GetChild(i).gameObject.GetComponent<DraggableSkill>();
            if (skills != null)
            {
                SkillsIndex.Add(skills.SkillIndex);
            }
        }

        Debug.Log(SkillsIndex.Count);

        // An empty Deck gives null rather than an empty list, and StatePlay's deck builder checks
        // for that null to stop early.
        if (SkillsIndex.Count == 0)
        {
            return null;
        }

        return SkillsIndex;
    }

    // Update cost by drag and drop skills
    public void UpdateCost()
    {
        int TotalCost = 0;

        for (int i = 0; i < Deck.transform.childCount; i++)
        {
            var skills = Deck.transform.GetChild(i).gameObject.GetComponent<DraggableSkill>();
            if (skills != null)
            {
                TotalCost += skills.SkillCost;
            }
        }

        // Example: Energy 20 with cards costing 8 and 15 gives -3, which Update shows with a red
        // tint and onClickTitle refuses.
        tmpEnergy = Energy - TotalCost;

        EnergyText.text = tmpEnergy.ToString();
    }

    // Instantiate Hand and graphics
    void OnEnable()
    {
        Debug.Log(Hand.transform.childCount);
        Instance = this;
        EnergyText.text = Energy.ToString();

        // Destroy only takes effect at the end of the frame, so the old cards still count as Hand
        // children while the new ones are added below.
        for (int i = 0; i < Hand.transform.childCount; i++)
        {
            Destroy(Hand.transform.GetChild(i).gameObject);
        }

        List<int> SkillsIndex = new List<int>();

        for (int i = 0; i < Deck.transform.childCount; i++)
        {
            // Every Deck child must carry a DraggableSkill here, unlike GetDeckSkillsIndex, which
            // skips children without one.
            SkillsIndex.Add(Deck.transform.GetChild(i).gameObject.GetComponent<DraggableSkill>().SkillIndex);
        }

        for (int i = 0; i < SkillsList.Length; i++)
        {
            bool isFind = false;

            for (int j = 0; j < SkillsIndex.Count; j++)
            {
                if (SkillsList[i].GetComponent<DraggableSkill>().SkillIndex == SkillsIndex[j])
                {
                    isFind = true;
                }
            }

            // A SkillsList entry goes to the Hand only when its prefab's SkillIndex matches no
            // card in the Deck; the new card is then given its list position i as its SkillIndex.
            if (!isFind)
            {
                GameObject obj = Instantiate(SkillsList[i]);
                DraggableSkill skill = obj.GetComponent<DraggableSkill>();
                skill.SkillIndex = i;
                obj.transform.SetParent(Hand.transform);
                // Hand cards can be dropped on the temporary deck zone and are marked as not in
                // play, unlike the copies StatePlay builds.
                skill.TemporaryDeckZone = TemporaryDeck.transform;
                skill.IsPlaying = false;

            }
        }
    }

    // Call when cancel button is clicked
    public void onClickTitle()
    {
        if (tmpEnergy >= 0)
            StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }


    // Start is called before the first frame update
    void Start()
    {
        // Runs after the first OnEnable, which has already written the earlier Energy value into
        // EnergyText.
        Energy = 20;
    }

    // Update is called once per frame
    void Update()
    {
        // A negative balance tints the energy image reddish; it returns to white once the Deck
        // fits the budget again.
        if (tmpEnergy < 0)
        {
            EnergyImg.color = new Color(0.8113208f, 0.5549128f, 0.5549128f, 1);
        }
        else
        {
            EnergyImg.color = Color.white;
        }

    }
}
