// The host's part: loads "Home", then passes the player's typed taps, drags, hits and waits to the stand-in engine.
using UnityEngine;

Scenes.Register();
Engine.Load("Home");
// Reads commands until standard input ends. Each line is split on spaces with empty parts dropped,
// so extra spaces do no harm.
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (word.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                // With coordinates, as in "tap GameController 300 800", the pointer is set in
                // screen pixels first, so GameController aims there; with the default 600 by 1000
                // camera, (300, 800) maps to world (0, 3). Without coordinates, the last pointer
                // stays.
                if (word.Length > 2)
                    Input.mousePosition = new Vector3(float.Parse(word[2]), float.Parse(word[3]), 0);
                Engine.Tap(word[1]);
                break;
            case "drag":
                Engine.Hold(new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0));
                break;
            case "hit":
                // Delivers the collision from the last active Bullet to the named object. With no
                // bullet in play, Last throws and the catch reports it.
                Engine.Collide(Engine.Find<Bullet>().Last().gameObject, Engine.Find(word[1]));
                break;
            case "wait":
                Engine.Run(float.Parse(word[1]));
                break;
            case "show":
                foreach (GameObject g in Engine.Active())
                    Console.WriteLine($"{g.name} {g.transform.position} {g.GetComponent<TextMesh>()?.text} {g.GetComponent<Animator>()?.lastTrigger}".TrimEnd());
                break;
            default:
                Console.WriteLine("unknown command: " + word[0]);
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine($"can't do \"{line}\": {e.Message}");
    }
}
