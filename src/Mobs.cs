/*
 * Concrete enemy with fixed stats (power 1, speed 1, points 2) and gate 1 until that is changed.
 * The constructor that takes an object draws global and per-wave ids from the GameManager counters
 * and advances both of them. The parameterless constructor leaves both ids at 0 and the object
 * null.
 */
using UnityEngine;

public class Mobs : Enemy
{
    private GameObject myObject;
    private int enemyId;
    private int localId;
    private int waveIntervalTime;

    private float hitFactor = 1f;
    private int speed = 1;
    private int points = 2;
    private int gateNumber = 1;

    

    public Mobs(GameObject myObj)
    {
        myObject = myObj;
        // Each mob takes the next global id; for example, a counter of 5 gives this mob id 5 and
        // leaves the counter at 6.
        enemyId = GameManager.enemyNumber;
        GameManager.enemyNumber+= 1;

        // Wave's constructor sets this counter back to 0, so local numbering restarts for mobs
        // built after that.
        localId = GameManager.localEnemyNumber;
        GameManager.localEnemyNumber += 1;

    }

    public Mobs()
    {

    }
    public override int setWaveIntervalTime(int iTime)
    {
        waveIntervalTime = iTime;
        return waveIntervalTime;

    }
    public override int getWaveIntervalTime()
    {
        return waveIntervalTime;

    }

    public override int setGateNumber(int gateNumber)
    {
        this.gateNumber = gateNumber;
        return this.gateNumber;

    }
    public override int getGateNumber()
    {
        return gateNumber;

    }
    public override float getPower()
    {
        return hitFactor;
    }

    public override int getSpeed()
    {
        return speed;
    }

    public override int getPoints()
    {
        return points;
    }

    public override GameObject getObject()
    {
        return myObject;
    }

    public override int getEnemyId()
    {
        return enemyId;
    }

    public override int getLocalId()
    {
        return localId;
    }
}
