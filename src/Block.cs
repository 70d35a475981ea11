/*
 * A block shows its hp in hpText. Hit lowers it, and once hp is at or below zero, Proceed runs
 * Postproceed (the death sound by default) and destroys the block a second later. The base StepEnd
 * counts MapGenerator.stepEnd down, and subclasses hook in through the virtual methods.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    public int hp = -1;
    public TextMesh hpText;

    void Start()
    {
        Preproceed();
        hpText.text = hp.ToString();
    }

    public virtual void Preproceed()
    {
    }

    public virtual void Hit(int amount)
    {
        if (hp > 0)
        {
            hp -= amount;
            Proceed(false);
        }
    }

    public virtual void StepEnd()
    {
        MapGenerator.stepEnd--;
    }

    public virtual void Postproceed(bool fatal)
    {
        AudioController.blockDie.Play();
    }

    public void Proceed(bool fatal)
    {
        hpText.text = hp.ToString();

        if (hp <= 0)
        {
            Postproceed(fatal);
            Destroy(gameObject, 1);
        }
    }
}
