using System;

/// <summary>
/// Marks a metadata class with the JSON file its rows come from.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DataClassAttribute : Attribute
{
    public string jsonFile;

    public DataClassAttribute(string pJsonFile)
    {
        jsonFile = pJsonFile;
    }
}
