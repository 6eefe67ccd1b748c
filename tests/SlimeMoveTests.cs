/*
 * Steps a fresh Example scene on the stub engine and checks the slime's velocity, Dash flag and
 * sprite flip at set times.
 */
using UnityEngine;
using Xunit;

public class SlimeMoveTests
{
    private GameObject slime;

    /// <summary>
    /// Runs 0.02 s frames until the clock is within 1e-4 of t, because summed floats can land just
    /// short, and returns the velocity as a tuple so both parts are compared exactly.
    /// </summary>
    private (float, float) RunTo(float t)
    {
        while (Time.time < t - 1e-4f)
        {
            Engine.Frame(0.02f);
        }
        var v = slime.GetComponent<Rigidbody2D>().velocity;
        return (v.x, v.y);
    }

    [Fact]
    public void Chase()
    {
        slime = Example.Scene(4, 3);
        var animator = slime.GetComponent<Animator>();
        Assert.Equal((5f, 2.5f), RunTo(0.1f));
        Assert.True(animator.GetBool("Dash"));
        Assert.Equal((1.25f, 0.625f), RunTo(0.5f));
        Assert.False(animator.GetBool("Dash"));
        // The moved Player is expected to change the velocity only after 0.9 s.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-10, 1);
        Assert.Equal((1.25f, 0.625f), RunTo(0.9f));
        Assert.Equal((-5f, 0f), RunTo(1.1f));
    }

    [Theory]
    [InlineData(4, 0, false, true)]
    [InlineData(-4, 0, true, false)]
    [InlineData(0, 4, true, true)]
    public void Look(float x, float y, bool flipX, bool expected)
    {
        slime = Example.Scene(x, y);
        var sprite = slime.GetComponent<SpriteRenderer>();
        sprite.flipX = flipX;
        RunTo(0.1f);
        Assert.Equal(expected, sprite.flipX);
    }
}
