/*
 * A block with twenty times the base HP that regains the base amount at the end of every step and
 * refills its own row. Fill spawns a Major effect on itself and creates a standard block with base
 * HP in every column of that row where FindBox finds no living block. Fill runs before End is
 * scheduled, so the new blocks exist before MapGenerator.stepEnd is decremented one second later.
 * A dead Major decrements the counter at once.
 */
using System.Collections;
using UnityEngine;

public class Major : Block
{
    public GameObject healing;

    private int hpRegen;

    public GameObject secondDeathAnimation;
    public Color deathColor;

    public GameObject majorEffect;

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
        if (hp == -1)
            hp = MapGenerator.main.blockHP * 20;

        hpRegen = MapGenerator.main.blockHP;
    }

    public override void Hit(int amount)
    {
        if (hp > 0)
        {
            hp -= amount;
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

            Fill();
            StartCoroutine("End");
        }
        else
        {
            MapGenerator.stepEnd--;
        }
    }

    private void Fill()
    {
        GameObject tmp = Instantiate(majorEffect);

        Vector3 effectPosition = transform.position;
        effectPosition.z--;
        tmp.transform.position = effectPosition;
        tmp.transform.parent = transform;

        // Column centres: with startPoint.x -3, size 1 and length 6, x runs -2.5, -1.5, and so on
        // up to 2.5, all at this block's own y.
        for (int i = 0; i < MapGenerator.main.length; i++)
        {
            Vector3 position = transform.position;
            position.x = MapGenerator.main.startPoint.x + (i + 0.5f) * MapGenerator.main.size;
            position.y = transform.position.y;

            Transform block = FindBox(position);

            // A cell holding only blocks with HP of 0 or less counts as empty and gets a new
            // block.
            if (block == null)
            {
                tmp = Instantiate(MapGenerator.main.block);
                // New blocks get the plain base HP, not a boss multiple.
                tmp.GetComponent<Block>().hp = MapGenerator.main.blockHP;

                tmp.transform.position = position;
                tmp.transform.parent = MapGenerator.main.transform;
            }
        }
    }

    private IEnumerator End()
    {
        yield return new WaitForSeconds(1);
        MapGenerator.stepEnd--;
    }

    private Transform FindBox(Vector3 pos)
    {
        Transform res = null;

        for (int i = 0; i < MapGenerator.main.transform.childCount; i++)
        {
            Transform tmp = MapGenerator.main.transform.GetChild(i);

            pos.z = tmp.position.z;

            // Same lookup as Joker's: z is ignored, blocks with no HP are skipped, and the last
            // match within half a cell wins.
            if (tmp.GetComponent<Block>().hp > 0)
                if ((pos - tmp.position).magnitude < MapGenerator.main.size / 2)
                    res = tmp;
        }

        return res;
    }
}
