using System;

/// <summary>
/// Base of every static data row: a row of a data store, read from its JSON table.
/// </summary>
[Serializable]
public class BaseMetadata
{
}
