/*
 * Holds one level's setup as public serializable fields. GameplayController uses time as the
 * losing limit, player and boss for where each fighter spawns and how much health it gets, and
 * star to count the stars earned on a win.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One level as GameData.GetMap reads it from MapData.json.
/// </summary>
[System.Serializable]
public class MapData {
  public int world;
  public int map;
  /// <summary>
  /// Seconds the match may last: with 90, the clock reaches 01:30 and the level ends as lost.
  /// </summary>
  public int time;
  public List<MapMission> star;
  public List<MapBot> boss;
  public List<MapWeapon> weapons;
  public List<int> prefab;
  public MapPlayer player;
  public MapData(int world, int map, int time, List<MapMission> star, List<MapBot> boss, List<MapWeapon> weapons, List<int> prefab, MapPlayer player) {
    this.world = world;
    this.map = map;
    this.time = time;
    this.star = star;
    this.boss = boss;
    this.weapons = weapons;
    this.prefab = prefab;
    this.player = player;
  }
}

[System.Serializable]
public class MapMission {
  /// <summary>
  /// In Stars(), a sid other than 0, 1 or 2 never earns a star; number means seconds for sid 1 and
  /// health for sid 2.
  /// </summary>
  public int sid;
  public int number;
  public MapMission(int sid, int number) {
    this.sid = sid;
    this.number = number;
  }
}

[System.Serializable]
public class MapPlayer {
  public Color color;
  public int costume;
  public int weapon;
  /// <summary>
  /// Index into the scene's playerSpawnPosition array, so it must fall within that array.
  /// </summary>
  public int positionid;
  public int hp;
  public MapPlayer(Color color, int costume, int weapon, int positionid, int hp) {
    this.color = color;
    this.costume = costume;
    this.weapon = weapon;
    this.positionid = positionid;
    this.hp = hp;
  }
}

[System.Serializable]
public class MapBot {
  public bool status;
  public int order;
  public Color color;
  public int costume;
  public int weapon;
  /// <summary>
  /// Index into botSpawnPosition; the first boss entry places the scene's own bot, and each later
  /// entry places a new copy of it.
  /// </summary>
  public int positionid;
  /// <summary>
  /// Becomes both maxHealth and the starting health.
  /// </summary>
  public int hp;
  public int difficult;
  public int money;
  public MapBot(bool status, int order, Color color, int costume, int weapon, int positionid, int hp, int difficult, int money) {
    this.status = status;
    this.order = order;
    this.color = color;
    this.costume = costume;
    this.weapon = weapon;
    this.positionid = positionid;
    this.hp = hp;
    this.difficult = difficult;
    this.money = money;
  }
}
