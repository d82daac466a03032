using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into GainShieldDataStore. gainResourceList is a string
/// array, while the other fields are ints.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(GainShieldDataStore))]
[DataClass("Assets/Database/JsonFiles/data006060.json")]
public class GainShieldMetadata : BaseMetadata
{
 /// <summary>
 /// acquireNumber
 /// </summary>
[DataClassField("acquireNumber", false)]
public int acquireNumber;

 /// <summary>
 /// needCredit
 /// </summary>
[DataClassField("needCredit", false)]
public int needCredit;

 /// <summary>
 /// gainResourceList
 /// </summary>
[DataClassField("gainResourceList", false)]
public string[] gainResourceList;

 /// <summary>
 /// gainHonor
 /// </summary>
[DataClassField("gainHonor", false)]
public int gainHonor;

}
