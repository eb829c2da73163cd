/*
 * Plain data holders for a level's pack, world and level indices and a car's chosen upgrade, color
 * and skin.
 */
using UnityEngine;
public class CurrentLevelProperties
{
    public int currentWorld;
    public int currentPack;
    public int currentLevel;
}
public class CarUpgrade
{
    public int currentUpgrade;
    public int currentColor;
    public int currentSkin;

}
