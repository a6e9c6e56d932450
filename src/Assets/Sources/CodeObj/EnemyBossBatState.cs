/*
 * Four public static integer state codes, numbered 1 through 4.
 */
using UnityEngine;

public static class EnemyBossBatState {
    public static int STATIC_NORMAL = 1;
    public static int STATIC_CRAZY = 2;
    public static int FLY_NORMAL = 3;
    public static int FLY_CRAZY = 4;
}
