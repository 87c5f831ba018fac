/*
 * Declares two plain enums of named states, with no other code.
 */
using UnityEngine;


public enum PlayerMovingState  {DROPPOSITION,UPPOSITION,NOPOSITION}

public enum GameStatus { STARTOFGAME, PLAYING, NOTPLAYING, DEAD, WIN }
