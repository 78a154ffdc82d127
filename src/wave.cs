/*
 * Holds the enemy list of one wave. On construction it takes the next wave number from GameManager
 * and sets the local enemy counter back to 0. Enemies can be looked up or removed by their global
 * id, and the wave counts as complete once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wave  {


    public List<Enemy> enemies;
    private int waveNumber;
    public int originCount;
    public float endPercent;
    public bool endState;
   
    public Wave(List<Enemy> enemiesInWave){
        waveNumber = GameManager.waveNumber;
        GameManager.waveNumber += 1;

        // Keeps the caller's list itself, so removals made here also change that list.
        enemies = enemiesInWave;
        GameManager.localEnemyNumber = 0;

    }





    public  bool getEndState()
    {
        return endState;
    }

    public  int getOriginCount()
    {
        return originCount;
    }

    public  int getCurrentCount()
    {
        return enemies.Count;
    }

    /// <summary>
    /// Linear scan that returns the first enemy whose global id matches, or null if none does.
    /// </summary>
    public  Enemy getEnemy(int enemyNumber)
    {

        foreach (Enemy e in enemies)
        {
            if (e.getEnemyId() == enemyNumber)
            {
                return e;
            }

        }


        return null;
        
    }

    public  void removeEnemy(Enemy e)
    {
        enemies.Remove(e);
    }

    public void removeEnemy(int enemyNumber)
    {
        enemies.RemoveAll(e => e.getEnemyId() == enemyNumber);
    }




    public bool isWaveCompleted()
    {

        if (enemies.Count <= 0)
            return true;
        return false;

    }

}
