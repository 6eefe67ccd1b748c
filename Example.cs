/*
 * Builds a scene with a Player-tagged object and a slime that carries a body, sprite, animator and
 * SlimeMove, then steps the stub engine and prints the slime's state.
 */
using UnityEngine;

// Plays the engine: the Player at x y (default 4 3), a slime at 0 0, 3 s of 0.02 s frames.
public static class Example
{
    public static GameObject Scene(float x, float y)
    {
        // Clears the shared object list and clock so that each call, including every test, starts
        // from an empty scene at time zero.
        Engine.objects.Clear();
        Time.time = 0;
        new GameObject("Player").transform.position = new Vector3(x, y);
        var slime = new GameObject();
        slime.AddComponent<Rigidbody2D>();
        slime.AddComponent<SpriteRenderer>();
        slime.AddComponent<Animator>();
        slime.AddComponent<SlimeMove>();
        return slime;
    }

    static void Main(string[] args)
    {
        var slime = args.Length == 2 ? Scene(float.Parse(args[0]), float.Parse(args[1])) : Scene(4, 3);
        // Each of the 30 steps runs five 0.02 s frames, so a line is printed every 0.1 s up to 3
        // s.
        for (int step = 0; step < 30; step++)
        {
            for (int frame = 0; frame < 5; frame++)
            {
                Engine.Frame(0.02f);
            }
            var (p, v) = (slime.transform.position, slime.GetComponent<Rigidbody2D>().velocity);
            Console.WriteLine($"t={Time.time:0.0} position ({p.x:0.###}, {p.y:0.###}) velocity ({v.x}, {v.y}) flipX "
                + $"{slime.GetComponent<SpriteRenderer>().flipX} Dash {slime.GetComponent<Animator>().GetBool("Dash")}");
        }
    }
}
