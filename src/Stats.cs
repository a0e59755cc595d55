/*
 * Serializable stat whose Value setter clamps into [0, maxValue]. For example, with max 100,
 * setting 130 stores 100 and setting -5 stores 0. Start fills it to the maximum.
 */
using UnityEngine;

using System;
[System.Serializable]
public struct Stats
{   
    [SerializeField]
    float currentValue;
    [SerializeField]
    float maxValue;

    public float Value
    {

        get { return currentValue; }
        set
        {
            if (value < 0)
            {
                currentValue = 0;
            }
            else if (value > maxValue)
            {
                
                currentValue = maxValue;
                
            }
            else
            {                
                currentValue = value;
            }
        }
        
    }
    public float triggeredEventValue;

    public void Start()
    {
        currentValue = maxValue;
    }
}
