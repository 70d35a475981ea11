/*
 * A block that starts with twelve times the map's base block HP and regains that base amount at
 * the end of every step, with a floating "+n" popup. On death it spawns a tinted second death
 * animation four units toward negative z as its child and triggers its effect animator to hide.
 * Each StepEnd call decrements the shared MapGenerator.stepEnd counter exactly once: at once if
 * dead, otherwise one second later via End.
 */
using System.Collections;
using UnityEngine;

public class Destroyer : Block
{
    public GameObject healing;

    private int hpRegen;

    public GameObject secondDeathAnimation;
    public Color deathColor;

    public Animator effect;

    public override void Postproceed(bool fatal)
    {
        GameObject tmp = Instantiate(secondDeathAnimation);
        tmp.transform.parent = transform;

        Vector3 position = transform.position;
        position.z -= 4;
        tmp.transform.position = position;

        for (int i = 0; i < tmp.transform.childCount; i++)
            tmp.transform.GetChild(i).GetComponent<SpriteRenderer>().color = deathColor;

        effect.SetTrigger("hide");
    }

    public override void Preproceed()
    {
        // -1 marks an unset HP; a value assigned before this runs is kept. Example: blockHP 5
        // gives 60 HP and a regeneration of 5 per step.
        if (hp == -1)
            hp = MapGenerator.main.blockHP * 12;

        hpRegen = MapGenerator.main.blockHP;
    }

    public override void Hit(int amount)
    {
        // Hits on a block with no HP left are ignored.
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

            // The string name starts the private End coroutine below, which delays the counter
            // decrement by one second.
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
}
