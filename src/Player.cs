/*
 * Abstract player contract: power, speed, points, scene object and local id.
 */
using UnityEngine;

public abstract class Player {

    public abstract float getPower();

	
	public abstract int getSpeed();
	

	public abstract int getPoints();
	

	public abstract GameObject getObject();


    public abstract int getLocalId();
}
