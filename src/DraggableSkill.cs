/*
 * Implements a skill card that is moved by dragging while not in play and used by clicking while
 * in play. Dragging parks the card under a temporary zone and leaves a placeholder of the card's
 * size in its layout to mark where it will land. A drop zone can change ParentToReturnTo, and the
 * end of the drag puts the card back at the placeholder's index and notifies SkillsManager. The
 * Image fill doubles as the cooldown gauge: a click empties it, Update refills it over SkillCD
 * seconds, and the card is usable only when the gauge is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class DraggableSkill : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    [Header("Skill variables")]
    public int SkillIndex;
    public int SkillCost;
    public int SkillCD;
    public bool IsPlaying;

    public Transform ParentToReturnTo;
    public Transform TemporaryDeckZone;

    [Header("Management")]
    public bool CanUse = true;
    public GameObject PlaceHolder;
    public TMP_Text SkillCostText;
    public GameObject SkillCostImage;

    Image SkillCDImage;


    void Start()
    {
        // The Start of every card writes these same friction values to the shared ground material.
        SkillsManager.Instance.GroundMaterial.dynamicFriction = 0.1f;
        SkillsManager.Instance.GroundMaterial.staticFriction = 0.1f;

        SkillCostText.text = SkillCost.ToString();

        SkillCDImage = this.GetComponent<Image>();
        // Cards begin full, so a skill in play can be used at once.
        SkillCDImage.fillAmount = 1f;

        if (IsPlaying)
            SkillCostImage.SetActive(false);
        else
            SkillCostImage.SetActive(true);
    }

    private void Update()
    {
        // CanUse is read before this frame's refill, so it turns true one frame after the gauge
        // fills.
        if (SkillCDImage.fillAmount == 1f)
            CanUse = true;
        else
            CanUse = false;

        // Image clamps fillAmount to the range 0 to 1. With SkillCD 4 this adds 0.25 per second,
        // so an emptied gauge is full again after about 4 seconds.
        SkillCDImage.fillAmount += ((1f/SkillCD)* Time.deltaTime);
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!IsPlaying)
        {
            Debug.Log("begin drag");
            PlaceHolder = new GameObject();
            PlaceHolder.transform.SetParent(this.transform.parent);
            LayoutElement le = PlaceHolder.AddComponent<LayoutElement>();
            // With no flexible size, the placeholder takes exactly the card's preferred size, so
            // the layout keeps a gap where the card will go.
            le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
            le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
            le.flexibleHeight = 0;
            le.flexibleWidth = 0;


            ParentToReturnTo = this.transform.parent;
            // Under TemporaryDeckZone the card follows the pointer without being placed by its
            // zone's layout.
            this.transform.SetParent(TemporaryDeckZone.transform);

            // With raycast blocking off, the pointer reaches the drop zone beneath the card, whose
            // OnDrop can then reassign ParentToReturnTo.
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            SkillsManager.Instance.SkillIsDrag(this.transform);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!IsPlaying)
        {
            this.transform.position = eventData.position;
            // If no child matches, the placeholder keeps its current index.
            int newSiblingIndex = PlaceHolder.transform.GetSiblingIndex();
            // Finds the first child to the right of the pointer on about the same row; the second
            // check moves a row ahead by constraintCount when the zone it returns to has a grid
            // layout, and also stops at the first match.
            for (int i = 0; i < ParentToReturnTo.childCount; i++)
            {
                if (this.transform.position.x < ParentToReturnTo.GetChild(i).position.x)
                {
                    if (this.transform.position.y > ParentToReturnTo.GetChild(i).position.y - GetComponent<RectTransform>().rect.height)
                    {
                        newSiblingIndex = i;
                        break;
                    }
                }
                if (this.transform.position.x < ParentToReturnTo.GetChild(i).position.x)
                {
                    if (this.transform.position.y < ParentToReturnTo.GetChild(i).position.y + GetComponent<RectTransform>().rect.height)
                    {
                        GridLayoutGroup gLayout = ParentToReturnTo.GetComponent<GridLayoutGroup>();
                        if (gLayout != null)
                        {
                            newSiblingIndex = gLayout.constraintCount + i;
                            break;
                        }
                    }
                }
            }

            PlaceHolder.transform.SetSiblingIndex(newSiblingIndex);
        }
        
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!IsPlaying)
        {
            // Unity runs drop handlers before the end of the drag, so this uses any zone chosen by
            // a drop.
            this.transform.SetParent(ParentToReturnTo);

            GetComponent<CanvasGroup>().blocksRaycasts = true;
            this.transform.SetSiblingIndex(PlaceHolder.transform.GetSiblingIndex());
            SkillsManager.Instance.SkillIsDragged(this.transform);
            SkillsManager.Instance.UpdateCost();
            Destroy(PlaceHolder.gameObject);
        }
            

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsPlaying && CanUse)
        {
            // Emptying the gauge starts the cooldown for any SkillIndex, even one with no matching
            // skill.
            SkillCDImage.fillAmount = 0f;
            Debug.Log("click");

            if(SkillIndex == 0)
                StartCoroutine(SkillExplosion());
            if(SkillIndex == 1)
                StartCoroutine(SlowSkill());
            if (SkillIndex == 2)
                StartCoroutine(NappageSkill());
            if (SkillIndex == 3)
                StartCoroutine(IncreaseSizeSkill());
        }
    }

    //On instantie notre particule dans la scene

    IEnumerator SkillExplosion()
    {

        // The effect is centred on CenterOfScene and removed after five seconds.
        var exp = Instantiate(SkillsManager.Instance.SkillExplosion);
        exp.transform.SetParent(SkillsManager.Instance.CenterOfScene.transform);
        exp.transform.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
        exp.transform.localScale = Vector3.one;

        exp.GetComponent<ParticleSystem>().Play();
        StatePlay.InstanceStatePlay.SetcameraShakingDuration(0.4f,10);

        GameObject[] donuts = GameObject.FindGameObjectsWithTag("Donut");

        for (int i = 0; i < donuts.Length; i++)
        {
            Rigidbody donutRb = donuts[i].GetComponent<Rigidbody>();
            if (donutRb != null)
            {
                Vector3 forceToAdd = donuts[i].transform.position - SkillsManager.Instance.CenterOfScene.transform.position;
                // The push grows with distance from the centre: a donut 2 units away gets a
                // velocity change of 10 units per second outward. Donuts without a Rigidbody are
                // skipped.
                donutRb.AddForce(5*forceToAdd, ForceMode.VelocityChange);

            }
        }

        yield return new WaitForSeconds(5);

        Destroy(exp);
    }
    IEnumerator IncreaseSizeSkill()
    {
        GameObject cookie = GameObject.FindGameObjectWithTag("Cookie");
        Vector3 initScale = cookie.transform.localScale;
        // Only width and depth double. After SkillCD seconds, when the card is ready again, the
        // scale saved here is put back.
        cookie.transform.localScale = new Vector3(initScale.x*2f, initScale.y, initScale.z*2f);

        yield return new WaitForSeconds(SkillCD);

        cookie.transform.localScale = initScale;
    }
    IEnumerator SlowSkill()
    {
        List<Vector3> savedVelocity = new List<Vector3>();
        GameObject[] donuts = GameObject.FindGameObjectsWithTag("Donut");
        int slowPower = 4;
        for (int i = 0; i < donuts.Length; i++)
        {
            // Unity treats destroyed objects as false here, so donuts removed during the wait are
            // skipped.
            if (donuts[i])
            {
                Rigidbody donutRb = donuts[i].GetComponent<Rigidbody>();
                savedVelocity.Add(donutRb.velocity);
                // For example, a velocity of (8,0,4) becomes (2,0,1). After four seconds, whatever
                // velocity each donut has at that point is multiplied by 4.
                donutRb.velocity /= slowPower;
            }
        }
        yield return new WaitForSeconds(4);
        for (int i = 0; i < donuts.Length; i++)
        {
            if (donuts[i])
            {
                Rigidbody donutRb = donuts[i].GetComponent<Rigidbody>();
                donutRb.velocity *= slowPower;
            }
        }
    }


    IEnumerator NappageSkill()
    {
        var nap = Instantiate(SkillsManager.Instance.SkillNappage);
        nap.transform.SetParent(SkillsManager.Instance.CenterOfScene.transform);
        nap.transform.SetLocalPositionAndRotation(new Vector3(0,-0.1f,0), Quaternion.identity);
        nap.transform.localScale = new Vector3(225, 228, 132);
        // Setting the world position after the local one moves the glaze to the scene origin, so
        // startPosition below is the origin as seen from CenterOfScene.
        nap.transform.position = Vector3.zero;

        var elapsedTime = 0f;
        Vector3 startPosition = nap.transform.localPosition;
        Vector3 targetPosition = new Vector3(0, 46, 0);
        float time = 5f;


        // Rises toward local height 46 over 5 seconds, pauses 0.2 seconds, then returns to -0.1
        // over 1 second; each lerp starts from where the glaze stands, and then it is destroyed.
        while (elapsedTime < time)
        {
            nap.transform.localPosition = Vector3.Lerp(startPosition, targetPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        elapsedTime = 0f;

        startPosition = nap.transform.localPosition;
        targetPosition = new Vector3(0, -0.1f, 0f);
        time = 1f;

        while (elapsedTime < time)
        {
            nap.transform.localPosition = Vector3.Lerp(startPosition, targetPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        yield return null;
        Destroy(nap);
    }

    IEnumerator SkillOnCD()
    {
        Debug.Log("SkillOnCD");
        SkillCDImage.fillAmount = 0f;
        CanUse = false;
        while (SkillCDImage.fillAmount <= 0.99f)
        {
            Debug.Log("SkillOnCD");
        }
        CanUse = true;
        yield return null;
    }
}
