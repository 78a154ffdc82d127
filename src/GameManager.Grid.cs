/*
 * Turns the integer level map wallMap into scene objects and per-cell flags, and spawns enemies
 * for waves. createGrid walks every row and column, clones the gridBox template into each cell and
 * positions it. The cell's code then picks a sprite, sets flags on the matching grid cell through
 * the add helpers, and may spawn an extra object such as spikes, a train, a portal, an elevator or
 * a monster gate. It also records start, end and gate positions in grid coordinates. wallMap is
 * read with its rows flipped, so its first row becomes the top of the scene, while grid and object
 * names use bottom-up row numbers. grid must already hold a cell for every column and row visited,
 * since the helpers write straight into grid[x, y]; createEnemyInWave shares adderIntervalTime
 * across calls to stagger spawns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using ArabicSupport;

public partial class GameManager : MonoBehaviour
{

    /// <summary>
    /// Builds the whole level in one pass and ends by setting the layer collision rules. Cells are
    /// handled in row order from the bottom, and within a row from left to right. A code that
    /// matches no branch below still gets an active tile with the template's own sprite and no
    /// flags.
    /// </summary>
    void createGrid()
    {
        // i is the row counted from the bottom, so i = 0 is placed at gridBox's own height and
        // each later row is stacked above it.
        for (int i = 0; i < gridHeight; i++)            //Row
        {
            for (int j = 0; j < gridWidth; j++)         //Column
            {
                // Each cell gets its own clone of the gridBox template, so the template is never
                // moved or altered by the loop.
                GameObject gridTmpObject = Instantiate(gridBox);
                // Columns are spaced by gridSize, but rows use a fixed step of 0.87 whatever
                // gridSize is. With gridSize 1, the cell at column 3, row 2 lands at (gridBox.x +
                // 3, gridBox.y + 1.74).
                gridTmpObject.transform.position = new Vector2(
                    gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);

                // Names the tile "column,row" with the bottom-up row, so column 3, row 2 becomes
                // "3,2".
                gridTmpObject.name = j + "," + i;
                // Parents the tile to gridBox's own parent, so every tile is a sibling of the
                // template rather than its child.
                gridTmpObject.gameObject.transform.parent = gridBox.transform.parent;

                // Converts the bottom-up row into a wallMap row index, since wallMap stores its
                // top row first. With gridHeight 10, scene row i = 0 reads wallMap row 9, and i =
                // 9 reads row 0.
                int revertI = gridHeight - 1 - i;
                // Code 0 needs no flags or sprite change; the tile stays active with the template
                // sprite.
                if (wallMap[revertI, j] == 0)   //Empty box
                {
                }
                else if (wallMap[revertI, j] == 9)          //Hole for brick, stone wall
                {
                    // Code 9 sets both the check-wall and wall flags but leaves the template
                    // sprite in place.
                    addCheckWall(j, i);
                    addWall(j, i);
                }
                else if (wallMap[revertI, j] == 1)          //Top side of ladder
                {
                    // Codes 1 and 2 only swap the sprite and set no grid flag.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = ladder_unit;
                }
                else if (wallMap[revertI, j] == 2)          //Bottom side of ladder
                {
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = ladder_ground;
                }
                else if (wallMap[revertI, j] == 3)          //Soil
                {
                    // Random.Range with int arguments excludes the upper bound, so tempRand is 0
                    // to 5. Values 0 to 2 pick tile1 (3 in 6), 3 to 4 pick tile2 (2 in 6) and 5
                    // picks tile3 (1 in 6). The choice changes on every build.
                    int tempRand = UnityEngine.Random.Range(0, 6);
                    if (tempRand == 0 || tempRand == 1 || tempRand == 2)
                        gridTmpObject.GetComponent<SpriteRenderer>().sprite = tile1;
                    else if (tempRand == 3 || tempRand == 4)
                        gridTmpObject.GetComponent<SpriteRenderer>().sprite = tile2;
                    else
                        gridTmpObject.GetComponent<SpriteRenderer>().sprite = tile3;

                    // Soil counts as a wall, like codes 4, 9, 52, 53, 54 and 75.
                    addWall(j, i);


                    // Only soil tiles are moved to layer 30; every other tile keeps the template's
                    // layer.
                    gridTmpObject.layer = 30;
                }
                else if (wallMap[revertI, j] == 4)          //Brick wall
                {
                    // A brick wall is flagged here, and its tile is switched off after the code
                    // chain, so the cell blocks without drawing a tile.
                    addWall(j, i);
                }
                else if (wallMap[revertI, j] == 50)
                {
                    // Codes 50 and 51 both set the spring-up flag and differ only in sprite.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = spring_up1;
                    addSpringUp(j, i);
                }
                else if (wallMap[revertI, j] == 51)
                {
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope1;
                    addSpringUp(j, i);
                }
                else if (wallMap[revertI, j] == 52)
                {
                    // Code 52 draws rope2 and also sets the check-wall and wall flags, unlike code
                    // 76, which draws rope2 with no flags.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope2;
                    addCheckWall(j, i);
                    addWall(j, i);
                }
                else if (wallMap[revertI, j] == 53)
                {
                    // Code 53 is a wall with the rope3 sprite and no check-wall flag.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope3;
                    addWall(j, i);
                }
                else if (wallMap[revertI, j] == 54)
                {
                    // addSpikeUp also sets IsCheckWall, so this cell ends up flagged as wall,
                    // check wall and spike up.
                    addWall(j, i);
                    addSpikeUp(j, i);
                    // The spike object is a separate clone placed at the same position as the tile
                    // and named "spikeUp,column,row". It is activated explicitly because the
                    // template may be inactive.
                    GameObject tmpSpikes = Instantiate(spikeUpGameObj);
                    tmpSpikes.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpSpikes.name = "spikeUp," + j + "," + i;
                    tmpSpikes.gameObject.transform.parent = gridBox.transform.parent;
                    tmpSpikes.SetActive(true);

                }
                else if (wallMap[revertI, j] == 55)
                {
                    // Code 55 only sets the spike-down flag and spawns no object.
                    addSpikeDown(j, i);
                }
                else if (wallMap[revertI, j] == 56)
                {
                    // Adds a train object on top of the tile, named "train,column,row" with the
                    // same position and parent rules as the tile.
                    addTrain(j, i);
                    GameObject tmpTrainGate = Instantiate(trainGameObj);
                    tmpTrainGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpTrainGate.name = "train," + j + "," + i;
                    tmpTrainGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpTrainGate.SetActive(true);
                }
                else if (wallMap[revertI, j] == 57)
                {
                    // Codes 57 to 60 follow the same pattern: set the item flag, then spawn an
                    // active clone of the item template at the cell.
                    addTrap(j, i);
                    GameObject tmpTrapItem = Instantiate(trapItem);
                    tmpTrapItem.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpTrapItem.name = "trapItem," + j + "," + i;
                    tmpTrapItem.gameObject.transform.parent = gridBox.transform.parent;
                    tmpTrapItem.SetActive(true);
                }
                else if (wallMap[revertI, j] == 58)
                {
                    addBomb(j, i);
                    GameObject tmpBombItem = Instantiate(bombItem);
                    tmpBombItem.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpBombItem.name = "bombItem," + j + "," + i;
                    tmpBombItem.gameObject.transform.parent = gridBox.transform.parent;
                    tmpBombItem.SetActive(true);
                }
                else if (wallMap[revertI, j] == 59)
                {
                    // Sets the TNT flag and spawns an active clone of tntItem at the cell
                    // position.
                    addTnt(j, i);
                    GameObject tmpTntItem = Instantiate(tntItem);
                    tmpTntItem.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpTntItem.name = "trapItem," + j + "," + i;
                    tmpTntItem.gameObject.transform.parent = gridBox.transform.parent;
                    tmpTntItem.SetActive(true);
                }
                else if (wallMap[revertI, j] == 60)
                {
                    // Sets the stone flag and spawns an active clone of stoneItem at the cell
                    // position.
                    addStone(j, i);
                    GameObject tmpStoneItem = Instantiate(stoneItem);
                    tmpStoneItem.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpStoneItem.name = "stoneItem," + j + "," + i;
                    tmpStoneItem.gameObject.transform.parent = gridBox.transform.parent;
                    tmpStoneItem.SetActive(true);
                }
                else if (wallMap[revertI, j] == 61)
                {
                    // Codes 61 to 70 each call their own numbered portal helper, then spawn a
                    // portalGate clone. Every clone gets the same name, "portal", so the name
                    // alone does not tell portals apart.
                    addPortal1(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 62)
                {
                    addPortal2(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 63)
                {
                    addPortal3(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 64)
                {
                    addPortal4(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 65)
                {
                    addPortal5(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 66)
                {
                    addPortal6(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 67)
                {
                    addPortal7(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 68)
                {
                    addPortal8(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 69)
                {
                    addPortal9(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 70)
                {
                    // Last portal code. Its object is built the same way as the other nine, and
                    // only the helper call differs.
                    addPortal10(j, i);
                    GameObject tmpPortal = Instantiate(portalGate);
                    tmpPortal.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpPortal.name = "portal";
                    tmpPortal.gameObject.transform.parent = gridBox.transform.parent;
                    tmpPortal.SetActive(true);
                }
                else if (wallMap[revertI, j] == 71)
                {
                    // Code 71 makes an elevator whose direction is 1 and draws rope2 under it;
                    // code 73 makes one with direction -1 and leaves the tile sprite alone.
                    addElevator(j, i);
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope2;
                    GameObject tmpElevator = Instantiate(elevatorGameObj);
                    tmpElevator.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpElevator.name = "elevator," + j + "," + i;
                    tmpElevator.gameObject.transform.parent = gridBox.transform.parent;
                    // The direction is set before SetActive, so the value is already in place when
                    // the clone becomes active.
                    tmpElevator.gameObject.GetComponent<Elevator>().direction = 1;
                    tmpElevator.SetActive(true);
                }
                else if (wallMap[revertI, j] == 72)
                {
                    // Codes 72 and 74 both flag an elevator end; only 74 also draws rope2.
                    addElevatorEnd(j, i);
                }
                else if (wallMap[revertI, j] == 73)
                    {
                    addElevator(j, i);
                    GameObject tmpElevator = Instantiate(elevatorGameObj);
                    tmpElevator.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                    gridBox.transform.position.y + 0.87f * i);
                    tmpElevator.name = "elevator," + j + "," + i;
                    tmpElevator.gameObject.transform.parent = gridBox.transform.parent;
                    tmpElevator.gameObject.GetComponent<Elevator>().direction = -1;
                    tmpElevator.SetActive(true);
                }
                else if (wallMap[revertI, j] == 74)
                    {
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope2;
                    addElevatorEnd(j, i);
                }
                else if (wallMap[revertI, j] == 75)
                {
                    // Code 75 is a wall drawn with rope4.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope4;
                    addWall(j, i);
                }
                else if (wallMap[revertI, j] == 76)
                {
                    // Code 76 is decoration only: a rope2 sprite with no flags.
                    gridTmpObject.GetComponent<SpriteRenderer>().sprite = rope2;
                }
                else if (wallMap[revertI, j] == 91)     //Monster gate
                {
                    // Gate start positions are kept in grid units (column, bottom-up row), not
                    // world units. If a map holds code 91 more than once, the last cell visited
                    // wins, and that is the highest row.
                    gate1StartPosition = new Vector2(j, i);

                    // Each gate code 91 to 100 spawns one monsterGate clone named "monGate" plus
                    // its number. This gives the name passed to the matching TextGateCounter
                    // below.
                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate1";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText1.transform.parent = GameObject.Find("Canvas_waves").transform;
                    // The text sits 0.03 world units above gate 1. A gate at y = 2.00 puts its
                    // text at 2.03; gates 2 to 10 use no offset at all.
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0.03f;
                    waveCountText1.transform.position = tmpWaveCountTextPosition;
                    // Tells the counter the names of its start button and gate as strings. The
                    // gate name matches the one given to the clone a few lines above.
                    waveCountText1.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart1";
                    waveCountText1.GetComponent<TextGateCounter>().monGateName = "monGate1";


                    //btnWaveStart
                    btnWaveStart1.transform.parent = GameObject.Find("Canvas_waves").transform;
                    // The start button sits 0.65 above the gate, at the same x. A gate at y = 2.00
                    // puts it at 2.65.
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart1.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 92)
                {
                    // Gate 2 is set up like gate 1, using its own counter text, button and stored
                    // start position.
                    gate2StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate2";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText2.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    // Unlike gate 1, this counter text keeps the gate's exact position, with no
                    // vertical offset.
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText2.transform.position = tmpWaveCountTextPosition;
                    waveCountText2.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart2";
                    waveCountText2.GetComponent<TextGateCounter>().monGateName = "monGate2";


                    //btnWaveStart
                    btnWaveStart2.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart2.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 93)
                {
                    // Gate 3 mirrors gate 2, including the zero text offset and the 0.65 button
                    // offset.
                    gate3StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate3";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText3.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText3.transform.position = tmpWaveCountTextPosition;
                    waveCountText3.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart3";
                    waveCountText3.GetComponent<TextGateCounter>().monGateName = "monGate3";


                    //btnWaveStart
                    btnWaveStart3.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart3.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 94)
                {
                    // Gate 4 uses the same layout as gate 2.
                    gate4StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate4";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText4.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText4.transform.position = tmpWaveCountTextPosition;
                    waveCountText4.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart4";
                    waveCountText4.GetComponent<TextGateCounter>().monGateName = "monGate4";


                    //btnWaveStart
                    btnWaveStart4.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart4.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 95)
                {
                    // Gate 5 uses the same layout as gate 2.
                    gate5StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate5";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText5.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText5.transform.position = tmpWaveCountTextPosition;
                    waveCountText5.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart5";
                    waveCountText5.GetComponent<TextGateCounter>().monGateName = "monGate5";


                    //btnWaveStart
                    btnWaveStart5.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart5.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 96)
                {
                    // Gate 6 uses the same layout as gate 2.
                    gate6StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate6";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText6.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText6.transform.position = tmpWaveCountTextPosition;
                    waveCountText6.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart6";
                    waveCountText6.GetComponent<TextGateCounter>().monGateName = "monGate6";


                    //btnWaveStart
                    btnWaveStart6.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart6.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 97)
                {
                    // Gate 7 uses the same layout as gate 2.
                    gate7StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate7";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText7.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText7.transform.position = tmpWaveCountTextPosition;
                    waveCountText7.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart7";
                    waveCountText7.GetComponent<TextGateCounter>().monGateName = "monGate7";


                    //btnWaveStart
                    btnWaveStart7.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart7.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 98)
                {
                    // Gate 8 uses the same layout as gate 2.
                    gate8StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate8";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText8.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText8.transform.position = tmpWaveCountTextPosition;
                    waveCountText8.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart8";
                    waveCountText8.GetComponent<TextGateCounter>().monGateName = "monGate8";


                    //btnWaveStart
                    btnWaveStart8.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart8.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 99)
                {
                    // Gate 9 uses the same layout as gate 2.
                    gate9StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate9";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText9.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText9.transform.position = tmpWaveCountTextPosition;
                    waveCountText9.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart9";
                    waveCountText9.GetComponent<TextGateCounter>().monGateName = "monGate9";


                    //btnWaveStart
                    btnWaveStart9.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart9.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 100)
                {
                    // Gate 10 is the last gate code; its object is named "monGate10" to match the
                    // counter's monGateName.
                    gate10StartPosition = new Vector2(j, i);

                    GameObject tmpMonsterGate = Instantiate(monsterGate);
                    tmpMonsterGate.transform.position = new Vector2(gridBox.transform.position.x + gridSize * j,
                       gridBox.transform.position.y + 0.87f * i);
                    tmpMonsterGate.name = "monGate10";
                    tmpMonsterGate.gameObject.transform.parent = gridBox.transform.parent;
                    tmpMonsterGate.SetActive(true);

                    //WaveCountText
                    waveCountText10.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpWaveCountTextPosition = tmpMonsterGate.transform.position;
                    tmpWaveCountTextPosition.x = tmpWaveCountTextPosition.x;
                    tmpWaveCountTextPosition.y = tmpWaveCountTextPosition.y + 0;
                    waveCountText10.transform.position = tmpWaveCountTextPosition;
                    waveCountText10.GetComponent<TextGateCounter>().btnWaveStartName = "btnWaveStart10";
                    // The counter names for gate 10 end in "10", so they stay distinct from gate
                    // 1's "monGate1" and "btnWaveStart1".
                    waveCountText10.GetComponent<TextGateCounter>().monGateName = "monGate10";


                    //btnWaveStart
                    btnWaveStart10.transform.parent = GameObject.Find("Canvas_waves").transform;
                    Vector3 tmpBtnWaveStartPosition = tmpMonsterGate.transform.position;
                    tmpBtnWaveStartPosition.x = tmpBtnWaveStartPosition.x;
                    tmpBtnWaveStartPosition.y = tmpBtnWaveStartPosition.y + 0.65f;
                    btnWaveStart10.transform.position = tmpBtnWaveStartPosition;

                }
                else if (wallMap[revertI, j] == 101)      //Player 1 Start
                {
                    // Player start and end markers only store grid coordinates and spawn nothing;
                    // the tile stays active with the template sprite.
                    player1StartPosition = new Vector2(j, i);
                }
                else if (wallMap[revertI, j] == 102)      //Player 1 End
                {
                    player1EndPosition = new Vector2(j, i);
                }
                else if (wallMap[revertI, j] == 201)      //Player 2 Start
                {
                    // Player 2's markers use codes 201 and 202, in parallel with 101 and 102 for
                    // player 1.
                    player2StartPosition = new Vector2(j, i);
                }
                else if (wallMap[revertI, j] == 202)      //Player 2 End
                {
                    player2EndPosition = new Vector2(j, i);
                }
                else if (wallMap[revertI, j] == 301)      //Player 3 Start
                {
                    // Player 3's markers use codes 301 and 302. A repeated code overwrites the
                    // earlier position with the later cell.
                    player3StartPosition = new Vector2(j, i);
                }
                else if (wallMap[revertI, j] == 302)      //Player 3 End
                {
                    player3EndPosition = new Vector2(j, i);
                }



                // Runs after the code chain for every cell. Only code 4 hides its tile; its wall
                // flag stays set, so the cell still counts as a wall.
                if (wallMap[revertI, j] == 4)
                {
                    gridTmpObject.SetActive(false);
                }
                else
                {
                    gridTmpObject.SetActive(true);
                }


            }
        }

        // Runs once after every cell has been built.
        setIgnoreCollisionGameObjects();
    }

    /// <summary>
    /// Changes the global Physics2D layer matrix, which affects every object on these layers,
    /// including ones spawned later. Repeating the calls on a later build sets the same state
    /// again.
    /// </summary>
    private void setIgnoreCollisionGameObjects()
    {

        Physics2D.IgnoreLayerCollision(31, 11);         //Wall, monster
        Physics2D.IgnoreLayerCollision(11, 11);         //monster, monster

        // Also stops objects on layer 31 from colliding with one another.
        Physics2D.IgnoreLayerCollision(31, 31);

    }


    /// <summary>
    /// Spawns one enemy clone and activates it. It sets no name or position, so the clone keeps the
    /// template's transform values.
    /// </summary>
    private void createEnemy()
    {
        GameObject tmpMonster = Instantiate(enemy);
        tmpMonster.SetActive(true);
    }

    //Create monster with interval and add value to a variable each time to save it.
    private IEnumerator createEnemyInWave(Enemy e, int intervalTime, int currentEnemiesCount)
    {
        // If the game is already over when the coroutine starts, it does nothing.
        if(!isGameOver)
        {
            // adderIntervalTime is shared and only grows here, so each call waits longer than the
            // one before. Three calls started together with intervalTime 2, from 0, wait 2, 4 and
            // 6 seconds. This method never resets it.
            adderIntervalTime += intervalTime;

            // The wait is counted from when the coroutine started, using the running total rather
            // than intervalTime alone.
            yield return new WaitForSeconds(adderIntervalTime);

            // The spawned enemy comes from the Enemy entry's own template object, not from the
            // enemy field used by createEnemy.
            GameObject tmpMonster = Instantiate(e.getObject());
            // Names the enemy "id_gate". Enemy id 3 from gate 2 gives "3_2".
            tmpMonster.name = (e.getEnemyId() + "_" + (e.getGateNumber()));
            tmpMonster.SetActive(true);

            // When the caller passes a count of 1 or less, this spawn is treated as the last of
            // its wave and removes one from totalWavingCount.
            if (currentEnemiesCount <= 1)
            {
                totalWavingCount--;
            }

            // Counts every enemy actually spawned. An early return on game over skips this count.
            totalMonsterCount++;
        }
        
    }


    //add and remove wall to grid
    public void addWall(int x, int y)
    {
        // Sets only the wall flag; any check-wall flag is left as is.
        grid[x, y].IsWall = true;
    }

    public void addCheckWall(int x, int y)
    {
        grid[x, y].IsCheckWall = true;
    }

    public void removeWall(int x, int y)
    {
        // Clears only IsWall. IsCheckWall and every other flag set for the cell stay in place.
        grid[x, y].IsWall = false;
    }

    public void addSpringUp(int x, int y)
    {
        // Used by map codes 50 and 51.
        grid[x, y].IsSpringUp = true;
    }

    public void addSpikeDown(int x, int y)
    {
        // Used by map code 55.
        grid[x, y].IsSpikeDown = true;
    }

    public void addSpikeUp(int x, int y)
    {
        // Spike-up cells also get the check-wall flag. Removing the spike later needs both flags
        // handled.
        grid[x, y].IsSpikeUp = true;
        grid[x, y].IsCheckWall = true;
    }

    public void addTrain(int x, int y)
    {
        // Used by map code 56.
        grid[x, y].IsTrain = true;
    }

    public void addElevator(int x, int y)
    {
        // Used by map codes 71 and 73.
        grid[x, y].IsElevator = true;
    }

    public void addElevatorEnd(int x, int y)
    {
        // Used by map codes 72 and 74.
        grid[x, y].IsElevatorEnd = true;
    }

    public void addTrap(int x, int y)
    {
        grid[x, y].IsTrap = true;
    }

    public void addBomb(int x, int y)
    {
        // Used by map code 58.
        grid[x, y].IsBomb = true;
    }

    public void addTnt(int x, int y)
    {
        grid[x, y].IsTnt = true;
    }

    public void addStone(int x, int y)
    {
        grid[x, y].IsStone = true;
    }

    /// <summary>
    /// Besides flagging the cell, keeps its coordinates in portal1X and portal1Y so the portal can
    /// be located without scanning grid. A second code-61 cell overwrites them.
    /// </summary>
    public void addPortal1(int x, int y)
    {
        grid[x, y].IsPortal1 = true;
        portal1X = x;
        portal1Y = y;
    }

    public void addPortal2(int x, int y)
    {
        // Same as portal 1, but for map code 62 and the portal2X and portal2Y fields.
        grid[x, y].IsPortal2 = true;
        portal2X = x;
        portal2Y = y;
    }

    public void addPortal3(int x, int y)
    {
        // Same as portal 1, but for map code 63 and the portal3X and portal3Y fields. It
        // overwrites earlier values in the same way.
        grid[x, y].IsPortal3 = true;
        portal3X = x;
        portal3Y = y;
    }

}
