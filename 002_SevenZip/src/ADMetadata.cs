/*
 * Declares one row of advert settings as a serializable Unity class; the class attributes name a
 * JSON asset and ADDataStore, and each field is tied by DataClassField to a key of the same
 * spelling.
 */
using System;
using UnityEngine;

[Serializable]
[DataClass("Assets/Database/JsonFiles/data009595.json")]
[DataBaseClass(typeof(ADDataStore))]
public class ADMetadata : BaseMetadata
{
    [DataClassField("advertID", false)]
    public int advertID;
    [DataClassField("advertPicture", false)]
    public string advertPicture;
    [DataClassField("advertType", false)]
    public int advertType;
    [DataClassField("advertConnect", false)]
    public string advertConnect;
    [DataClassField("advertSort", false)]
    public int advertSort;
    [DataClassField("ifShow", false)]
    public int ifShow;
    [DataClassField("jumpCpinterface", false)]
    public int jumpCpinterface;
}
