/*
 * Serializable record of one heirloom property: value, display affixes, coefficient, type, level
 * and choice flag.
 */
using System;

[Serializable]
public class HeirloomCurProperty
{
    public double value;
    public string prefix;
    public string suffix;
    public double coefficient;
    public HeirloomPropertyType type;
    public HeirloomPropertyLevel level;
        
    public bool tag_isChose;

}
