/*
 * Describes one kind of Player with fixed stats. getPower returns 2.0, getSpeed and getPoints
 * return 2, and getObject returns the constructor's GameObject (null after the parameterless
 * constructor). getLocalId returns 0, because localId is never set here.
 */
using UnityEngine;

public class Knight1 : Player {
    /**Assigned Games Object*/
    GameObject myObject;

    int enemyId;

    int localId;
	
	float hitFactor = 2.0f;
	
    int speed = 2;
    int points = 2;
	
	public Knight1(GameObject myObj){
        myObject = myObj;
    }

    public Knight1() {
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

    public override int getLocalId()
    {
        return localId;
    }
}
