/*
 * xUnit tests for PlayerMovement on the scene SceneTest builds. Held keys in Input.held drive
 * walking, clicks trigger the staff shot and the dash, and Collide delivers OnCollisionEnter2D by
 * hand. Positions and velocities are read after a set number of Scene.Run frames. Several tests
 * check the counted move lock that pushes, dashes, loot bags and lockAll share.
 */
using UnityEngine;
using Xunit;

public class MovementTests : SceneTest
{
    private Animator Anim => player.GetComponent<Animator>();
    private AudioSource Audio => player.GetComponent<AudioSource>();
    private Rigidbody2D Body => player.GetComponent<Rigidbody2D>();

    [Fact]
    public void WalkingMovesAtSpeedFacesAndPlaysTheFootstep()
    {
        Input.held.Add(KeyCode.D);
        // Fifty frames of D move the player 0.7 in x, which is one second at the 50 frames per
        // second implied by ProgressTests.
        Scene.Run(50);
        Assert.Equal(0.7f, Position.x, 3);
        Assert.True(Anim.GetBool("IsMoving"));
        Assert.True(Audio.isPlaying);

        // On release the walk animation and the footstep stop, while XAxis keeps 1, the last
        // facing.
        Input.held.Clear();
        Scene.Run(1);
        Assert.False(Anim.GetBool("IsMoving"));
        Assert.Equal(1, Anim.GetFloat("XAxis"));
        Assert.False(Audio.isPlaying);

        // Diagonally each axis gets the base speed over 1.5 plus the 0.3 modifier: 0.7 / 1.5 + 0.3
        // ≈ 0.767, so x ends near 0.7 − 0.767 = −0.067.
        stats.movementSpeedMod = 0.3f;
        Input.held.UnionWith(new[] { KeyCode.W, KeyCode.A });
        Scene.Run(50);
        Assert.Equal(0.7f - (0.7f / 1.5f + 0.3f), Position.x, 3);
        Assert.Equal(0.7f / 1.5f + 0.3f, Position.y, 3);
    }

    [Fact]
    public void LockMoveIsCountedAndHoldsTheWalk()
    {
        Input.held.Add(KeyCode.D);
        Scene.Run(5);
        // Two locks and one unlock still hold the player, and only the second unlock frees it.
        movement.LockMove(true);
        movement.LockMove(true);
        movement.LockMove(false);
        float x = Position.x;
        Scene.Run(10);
        Assert.Equal(x, Position.x);
        Assert.False(Anim.GetBool("IsMoving"));
        Assert.False(Audio.isPlaying);

        movement.LockMove(false);
        Scene.Run(10);
        Assert.True(Position.x > x);
    }

    [Fact]
    public void LockAllClosesTheBagAndLocksBagAndShooting()
    {
        Press(KeyCode.Tab);
        // lockAll(true) closes an open bag and blocks both Tab and shooting. lockAll(false)
        // restores both and leaves moveLock at 0.
        movement.lockAll(true);
        Assert.False(inventory.opened);
        Assert.False(GameManager.instance.canShoot);
        Press(KeyCode.Tab);
        Assert.False(inventory.opened);

        movement.lockAll(false);
        Assert.True(GameManager.instance.canShoot);
        Assert.Equal(0, movement.moveLock);
        Press(KeyCode.Tab);
        Assert.True(inventory.opened);
    }

    [Fact]
    public void TheStaffsShotPushesBackThenStopsTheBody()
    {
        Body.mass = 2;
        // With mass 2, the left click gives an x velocity of −13 and holds the move lock. After 9
        // frames the velocity is zero, the lock is free, and the player has passed x = −1.5.
        Click(0, 800, 300);
        Assert.Equal(-13, Body.velocity.x, 3);
        Assert.Equal(1, movement.moveLock);
        Scene.Run(9);
        Assert.Equal(Vector2.zero, Body.velocity);
        Assert.Equal(0, movement.moveLock);
        Assert.True(Position.x < -1.5f);
    }

    [Fact]
    public void AHandProjectilesHitPushesAndHoldsForASecond()
    {
        GameObject hand = new GameObject("Hand");
        hand.AddComponent<HandProjectile>().direction = new Vector2(0, 1);
        // The hit pushes the player opposite the hand's direction (0, 1), giving a y velocity of
        // −1. The lock lasts past 45 frames and ends by 55, about a second.
        Collide(hand, "Enemy");
        Assert.Equal(-1, Body.velocity.y, 3);
        Scene.Run(45);
        Assert.Equal(1, movement.moveLock);
        Scene.Run(10);
        Assert.Equal(0, movement.moveLock);
    }

    [Fact]
    public void WeaponFourDashesTowardTheMouseOtherWeaponsDont()
    {
        // A right click with the starting weapon dashes straight up to y 0.68–0.75 within 30
        // frames. With whichWeapon 2 the player stays put.
        Click(1, 400, 600);
        Scene.Run(30);
        Assert.Equal(0, Position.x, 3);
        Assert.InRange(Position.y, 0.68f, 0.75f);

        float y = Position.y;
        player.GetComponent<WeaponAbility>().whichWeapon = 2;
        Click(1, 400, 600);
        Scene.Run(5);
        Assert.Equal(y, Position.y);
    }

    [Fact]
    public void AutoMoveDashesUntilACatcherHitsAWall()
    {
        GameObject catcher = new GameObject("Spear");
        catcher.AddComponent<EnemiesCatcher>();
        // autoMove(1, (1, 0)) advances 0.028 per frame, so 10 frames give 0.28. An Enemy hit keeps
        // the dash going one more step to 0.308, and StopsSpear ends it.
        movement.autoMove(1, new Vector2(1, 0));
        Scene.Run(10);
        Assert.Equal(0.28f, Position.x, 3);

        Collide(catcher, "Enemy");
        Scene.Run(1);
        Assert.Equal(0.308f, Position.x, 3);
        Collide(catcher, "StopsSpear");
        Scene.Run(10);
        Assert.Equal(0.308f, Position.x, 3);

        player.transform.position = new Vector3(0, 5);
        // A later autoMove from (0, 5) starts again and moves only in x.
        movement.autoMove(1, new Vector2(1, 0));
        Scene.Run(10);
        Assert.Equal(0.28f, Position.x, 3);
        Assert.Equal(5f, Position.y, 3);
    }

    [Fact]
    public void OnlyWallTagsRaiseOnWallHit()
    {
        int hits = 0;
        PlayerMovement.HitAWall count = () => hits++;
        PlayerMovement.onWallHit += count;
        // Collision and StopsSpear tags raise onWallHit, and Enemy does not.
        Collide(player, "Collision");
        Collide(player, "StopsSpear");
        Collide(player, "Enemy");
        PlayerMovement.onWallHit -= count;
        Assert.Equal(2, hits);
    }

    [Fact]
    public void LoadingAStartedGamePutsThePlayerAtTheSpawnPoint()
    {
        Input.held.Add(KeyCode.D);
        Scene.Run(10);
        // After a save, the next start puts the player at the spawn point, not at the walked
        // position.
        SaveLoadManager.Instance.SaveGame();
        Restart();
        Assert.Equal(new Vector2(0.363f, 2.145f), Position);
    }
}
