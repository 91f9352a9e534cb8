using UnityEngine;

//тип башни (для магазина апгрейдов)
public enum TypeTower
{
    /// <summary>
    /// Values number from 0 in order. Inserting one shifts every later value.
    /// </summary>
    LAV,
    T90,
    MAMONT,
    MAMONT_D,
    BURATINO
} 
