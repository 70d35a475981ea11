/*
 * A block that is healed rather than damaged by hits while any living block sits in one of its
 * eight neighbouring cells. Each hit first calls UpdateStatus, which probes those cells through
 * FindBox and marks every occupied one with a Joker effect. It sets silence only when all eight
 * are empty, and Hit then adds or subtracts the amount. Preproceed must run first, since it sets
 * the stepWidth both searches use.
 */
using System.Collections;
using UnityEngine;

public class Joker : Block
{
    public GameObject healing;

    private int hpRegen;

    /// <summary>
    /// True when no living block is adjacent, which makes hits damage the Joker.
    /// </summary>
    private bool silence;

    public GameObject secondDeathAnimation;
    public Color deathColor;

    public GameObject jokerEffect;

    private float stepWidth;

    /// <summary>
    /// Four orthogonal then four diagonal unit offsets, scaled by stepWidth. Example: stepWidth 1
    /// and position (2, 3) probe (1, 3), (2, 4), (3, 3), (2, 2) and then the four corners.
    /// </summary>
    private Vector3[] searchPath = { new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(1, -1, 0), new Vector3(-1, -1, 0) };

    public override void Postproceed(bool fatal)
    {
        GameObject tmp = Instantiate(secondDeathAnimation);

        Vector3 position = transform.position;
        position.z -= 4;
        tmp.transform.position = position;

        for (int i = 0; i < tmp.transform.childCount; i++)
            tmp.transform.GetChild(i).GetComponent<SpriteRenderer>().color = deathColor;
    }

    public override void Preproceed()
    {
        stepWidth = MapGenerator.main.size;

        // There is no -1 check here, unlike the other boss blocks: any preset HP is overwritten
        // with twelve times the base.
        hp = MapGenerator.main.blockHP * 12;
        hpRegen = MapGenerator.main.blockHP;
    }

    public override void Hit(int amount)
    {
        if (hp > 0)
        {
            UpdateStatus();

            if (!silence)
            {
                // A hit while shielded by a neighbour adds its full amount and shows it as a "+"
                // popup.
                hp += amount;
                GameObject tmp = Instantiate(healing);

                Vector3 position = transform.position;
                position.z -= 0.1f;
                tmp.transform.position = position;
                tmp.transform.GetChild(0).GetComponent<TextMesh>().text = "+" + amount.ToString();
            }
            else
            {
                hp -= amount;
            }

            Proceed(false);
        }
    }

    public override void StepEnd()
    {
        if (hp > 0)
        {
            hp += hpRegen;
            hpText.text = hp.ToString();

            GameObject tmp = Instantiate(healing);

            Vector3 position = transform.position;
            position.z -= 0.1f;
            tmp.transform.position = position;
            tmp.transform.GetChild(0).GetComponent<TextMesh>().text = "+" + hpRegen.ToString();

            StartCoroutine("End");
        }
        else
        {
            MapGenerator.stepEnd--;
        }
    }

    private IEnumerator End()
    {
        yield return new WaitForSeconds(1);
        MapGenerator.stepEnd--;
    }

    private void UpdateStatus()
    {
        // Starts silenced; any single found neighbour clears it.
        silence = true;

        for (int i = 0; i < searchPath.Length; i++)
        {
            Transform tmp = FindBox(transform.position + searchPath[i] * stepWidth);

            if (tmp != null)
            {
                silence = false;

                Vector3 position = tmp.position;
                // The marker is placed one unit toward negative z from the neighbour it marks.
                position.z--;

                for (int j = 0; j < MapGenerator.main.effectContainer.childCount; j++)
                {
                    tmp = MapGenerator.main.effectContainer.GetChild(j);

                    // Any Joker effect already within half a cell of that spot is destroyed before
                    // a new one is added, so repeated hits replace markers rather than stacking
                    // them.
                    if (tmp.tag == "Joker Effect")
                        if ((tmp.position - position).magnitude < stepWidth / 2)
                            Destroy(tmp.gameObject);
                }

                GameObject tmpDebuff = Instantiate(jokerEffect);
                tmpDebuff.transform.position = position;
                tmpDebuff.transform.parent = MapGenerator.main.effectContainer;
            }
        }
    }

    private Transform FindBox(Vector3 pos)
    {
        Transform res = null;

        for (int i = 0; i < MapGenerator.main.transform.childCount; i++)
        {
            Transform tmp = MapGenerator.main.transform.GetChild(i);

            // Copying each child's z into pos makes the distance test compare only x and y.
            pos.z = tmp.position.z;

            // Blocks with no HP are skipped; among living ones within half a cell, the last in
            // child order is returned, or null if none. Each child of MapGenerator is expected to
            // carry a Block.
            if (tmp.GetComponent<Block>().hp > 0)
                if ((pos - tmp.position).magnitude < stepWidth / 2)
                    res = tmp;
        }

        return res;
    }
}
