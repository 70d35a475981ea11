/*
 * A block whose hits only reduce HP and which heals one HP at each step end. When processed it
 * plays the block-death sound unless tagged "Arcane", and fires a bullet at a random sideways
 * angle whenever the hit is not fatal. Like the other regenerating blocks it decrements
 * MapGenerator.stepEnd once per StepEnd, one second later when alive.
 */
using System.Collections;
using UnityEngine;

public class EndlessMinion : Block
{
    public GameObject healing;

    public override void Hit(int amount)
    {
        if (hp > 0)
        {
            hp -= amount;
            Proceed(false);
        }
    }

    public override void Postproceed(bool fatal)
    {
        if (tag != "Arcane")
            AudioController.blockDie.Play();

        if (!fatal)
        {
            Bullet tmp = Instantiate(GameController.main.bullet);
            tmp.transform.parent = GameController.main.transform;
            // Direction x is uniform in [-2, 2] with y fixed at 1, so the direction always has a
            // positive y.
            tmp.Fire(transform.position, new Vector2(Random.Range(-2f, 2f), 1));
        }
    }

    public override void StepEnd()
    {
        if (hp > 0)
        {
            hp++;
            hpText.text = hp.ToString();

            GameObject tmp = Instantiate(healing);

            Vector3 position = transform.position;
            position.z -= 0.1f;
            tmp.transform.position = position;
            // The popup text is empty because the gain is always one.
            tmp.transform.GetChild(0).GetComponent<TextMesh>().text = string.Empty;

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
