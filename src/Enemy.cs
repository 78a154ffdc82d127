/*
 * Abstract enemy contract that exposes combat stats, the backing scene object and two identifiers.
 * Its gate-number and wave-interval setters each return the value they stored.
 */
using UnityEngine;

public abstract class Enemy {

	public abstract float getPower();

	public abstract int getSpeed();

	public abstract int getPoints();

	public abstract GameObject getObject();

	public abstract int getEnemyId();

	public abstract int getLocalId();

    public abstract int setGateNumber(int gateNumber);

    public abstract int getGateNumber();


    public abstract int setWaveIntervalTime(int iTime);

    public abstract int getWaveIntervalTime();

}
