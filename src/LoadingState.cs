/*
 * Stages of a loading sequence, ending at completed.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public enum LoadingState
{
    waitXboxOneManager = 0,
    startData = 1,
    waitData = 2,
    completed = 3,
}
