using System;

/// <summary>
/// Marks a metadata field with the JSON key it is read from.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DataClassFieldAttribute : Attribute
{
    public string fieldName;
    public bool isKey;

    public DataClassFieldAttribute(string pFieldName, bool pIsKey = false)
    {
        fieldName = pFieldName;
        isKey = pIsKey;
    }
}
