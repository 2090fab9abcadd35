/*
 * Tests how enemies steer, take damage and aim. Each test builds the scene from a seed with
 * Program.Build, steps frames with Program.Frame and finds objects by name. Every find depends on
 * that build. The movement checks expect one frame to move an enemy 0.2 units along Play.Direction
 * toward an expected aim point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests
{
    [Fact]
    public void TopdownTakesAllThreeValuesOverSeeds()
    {
        // Holds the sign of each seed's first vertical move, and the final assertion needs -1, 0
        // and 1 all to occur among seeds 0 to 19.
        var seen = new HashSet<int>();
        for (int seed = 0; seed < 20; seed++)
        {
            Program.Build(seed);
            var enemy = GameObject.Find("Enemy").transform;
            var start = enemy.position;
            Program.Frame("");
            int topdown = Math.Sign(enemy.position.y - start.y);
            seen.Add(topdown);
            // The aim is the target moved 10 units by that sign, so a topdown of -1 aims at the
            // target plus (0, -10, 0).
            var aim = GameObject.Find("CubeTest").transform.position + new Vector3(0, topdown * 10, 0);
            Play.Near(start + Play.Direction(start, aim) * 0.2f, enemy.position, 0.001f);
        }
        Assert.Equal(new[] { -1, 0, 1 }, seen.OrderBy(s => s));
    }

    /// <summary>
    /// Asserts that one frame moves the enemy 0.2 units from where it was, straight toward aim,
    /// within 0.001.
    /// </summary>
    static void MovesToward(Transform enemy, Vector3 aim)
    {
        var before = enemy.position;
        Program.Frame("");
        Play.Near(before + Play.Direction(before, aim) * 0.2f, enemy.position, 0.001f);
    }

    [Fact]
    public void EnemyHeadsForTheTargetVeersOnceThenHeadsForTheOrigin()
    {
        // Seed 5 gives topdown 0, so the enemy aims at the target itself.
        Program.Build(5);
        var enemy = GameObject.Find("Enemy").transform;
        var target = GameObject.Find("CubeTest").transform.position;
        // Steps toward the target until the enemy is within 5 units. One frame then aims 30 units
        // past it along -x, and after that three frames head for the origin.
        while (Vector3.Distance(target, enemy.position) >= 5)
            MovesToward(enemy, target);
        MovesToward(enemy, target + new Vector3(-30, 0, 0));
        for (int i = 0; i < 3; i++)
            MovesToward(enemy, new Vector3(0, 0, 0));
    }

    [Fact]
    public void ParticleHitsCostOneEachExceptFromEnemiesAndDeathTakesTheHierarchy()
    {
        Program.Build(1);
        var target = GameObject.Find("CubeTest");
        var part = Scene.Template("Turret");
        var health = part.AddComponent<EnemyHealth>();
        health.maxHealth = 2;
        health.dmgPerPartModifier = 0.3f;
        // The turret sits under the target, and the final checks expect both to be gone once the
        // turret's health runs out.
        var turret = Object.Instantiate(part, target.transform);
        Program.Frame("");
        // The hits from Enemy are expected to cost nothing. The first Gun hit leaves 1 of 2
        // health, so the target survives, and the second Gun hit ends it.
        for (int i = 0; i < 3; i++)
            turret.SendMessage("OnParticleCollision", GameObject.Find("Enemy"));
        turret.SendMessage("OnParticleCollision", GameObject.Find("Gun"));
        Program.Frame("");
        Assert.True(target);
        turret.SendMessage("OnParticleCollision", GameObject.Find("Gun"));
        Program.Frame("");
        Assert.False(target);
        Assert.False(turret);
    }

    [Fact]
    public void PlaneIsPulledTowardThePlayersHeight()
    {
        Program.Build(1);
        Play.Frames(50);
        Assert.InRange(GameObject.Find("EnemyPlane").transform.position.y, 20, 29);
    }

    [Fact]
    public void TowerTurnsToFaceThePlayer()
    {
        Program.Build(1);
        var tower = GameObject.Find("Tower").transform;
        Program.Frame("");
        // At most 40 radians a second: 0.8 of the 1.15 radians between its start and the player.
        Assert.Equal(2 * Math.Sin(0.4), Vector3.Distance(Vector3.forward, tower.forward), 3);
        // Two unit vectors at angle θ lie 2·sin(θ/2) apart, so a 0.8-radian turn gives 2·sin 0.4.
        // The second frame must finish the turn toward the player.
        Program.Frame("");
        Play.Near(Play.Direction(tower.position, GameObject.Find("CubePlayer").transform.position), tower.forward);
    }
}
