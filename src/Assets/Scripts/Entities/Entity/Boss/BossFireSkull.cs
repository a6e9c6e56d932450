/*
 * Integer constants that name the fire skull boss's action and animation states.
 */
using UnityEngine;

public static class BossFireSkullActionState
{
   public static int SLEEP=1; //休眠状态
   public static int IDLE=2;

   public static int MOVE=3; //飞来轨道


   public static int MOVE_BEFORE_FENSHEN=4;

   public static int SHAKE_BEFORE_FENSHEN=5;

   public static int FENSHEN=6;

   public static int READY_DROP=7;

   public static int DROP=8;

   public static int READY_LASER=9;

   public static int LASER=10;

   public static int READY_STONE=11;

   public static int MOVE_BEFORE_STONE=12;

   public static int STONE=13;

   public static int READY_BACK=14;

   public static int MUSIC_ATTACK=15;
}


public static class BossFireSkullAnimationState
{
   /// <summary>
   /// This value 1 equals SLEEP in the action table, so the two tables must not be compared with
   /// each other.
   /// </summary>
   public static int IDLE=1; //空闲状态

}
