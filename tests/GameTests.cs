/*
 * xUnit tests that feed text commands into a Game and then check the HUD text, the coin objects,
 * the player's rigidbody and animator flags, and the enemy's transform. xUnit makes a new class
 * instance for each test, so each test gets its own Game. Frames sends its lines in order, and
 * each line is one frame of physics.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    Game game = new Game();

    Rigidbody2D Body => game.player.GetComponent<Rigidbody2D>();
    Animator Animator => game.player.GetComponent<Animator>();

    void Frames(params string[] lines)
    {
        foreach (var line in lines) game.Frame(line);
    }

    [Fact]
    public void HudShowsCountsFromStart()
    {
        Assert.StartsWith("coins 0 deaths 0 | player at (0, -1.4)", game.ToString());
    }

    [Fact]
    public void CoinCountsOnceAndIsGone()
    {
        Frames("coin");
        Assert.Equal("1", game.coinsText.text);
        Assert.False(game.coins[0].activeSelf);
        Frames("coin", "coin");
        Assert.Equal("2", game.coinsText.text);
    }

    [Fact]
    public void HitTakesOneCoinButNeverBelowZero()
    {
        Frames("coin", "coin", "hit");
        Assert.Equal("1", game.coinsText.text);
        Frames("hit", "hit");
        Assert.Equal("0", game.coinsText.text);
    }

    [Fact]
    public void EnemyPatrolsAndTurnsAtAnEdge()
    {
        Frames("");
        Assert.Equal(0.02f, game.enemy.transform.position.x, 4);
        // The first frame moves the enemy from 0 to 0.02. "edge" flips its facing and brings it
        // back to 0, and the blank frame takes it to -0.02.
        Frames("edge", "");
        Assert.Equal(-1f, game.enemy.transform.localScale.x);
        Assert.Equal(-0.02f, game.enemy.transform.position.x, 4);
    }

    [Fact]
    public void MoveInputWalksAndFacesThatWay()
    {
        Frames("touch Ground", "move -1 0");
        Assert.Equal(-2000f, Body.velocity.x);
        Assert.Equal(-1f, game.player.transform.localScale.x);
        Assert.True(Animator.GetBool("isWalking"));
        Frames("move 0 0");
        Assert.False(Animator.GetBool("isWalking"));
        Assert.Equal(-1f, game.player.transform.localScale.x);
    }

    [Fact]
    public void JumpLiftsOnlyFromTheGroundOffLadders()
    {
        // With no touch set, the player is off the ground, so one frame of gravity leaves
        // velocity.y at -0.1962. With Climbing also touched, the ground clamp holds it at 0.
        Frames("jump");
        Assert.True(Body.velocity.y < 0f);
        Frames("touch Ground Climbing", "jump");
        Assert.Equal(0f, Body.velocity.y);
        Frames("touch Ground", "jump");
        Assert.True(Body.velocity.y > 0f);
    }

    [Fact]
    public void ClimbsUpAndDownALadderWithGravityOff()
    {
        Frames("touch Climbing", "move 0 1", "");
        Assert.True(Body.velocity.y > 0f);
        Assert.Equal(0f, Body.gravityScale);
        Assert.True(Animator.GetBool("isClimbing"));
        Frames("move 0 -1");
        Assert.True(Body.velocity.y < 0f);
        Frames("");
        Assert.True(Body.velocity.y < 0f);
        Frames("move 0 0");
        Assert.Equal(0f, Body.velocity.y);
        Assert.Equal(0f, Animator.speed);
        Frames("touch");
        Assert.Equal(1f, Body.gravityScale);
        Assert.Equal(10f, Animator.speed);
        Assert.False(Animator.GetBool("isClimbing"));
    }

    [Fact]
    public void FallBelowSevenCountsADeathAndRespawns()
    {
        // Falling from -1.4 under gravity alone, y after n frames is -1.4 - 0.001962·n·(n+1). The
        // cap of 100 frames allows a drop of about 19.8 units, and the loop stops on the frame the
        // death count changes.
        for (var i = 0; i < 100 && game.deathsText.text == "0"; i++) Frames("");
        Assert.Equal("1", game.deathsText.text);
        Assert.Equal(-1.4f, game.player.transform.position.y, 1);
        Assert.True(Body.velocity.y > -1f);
    }
}
