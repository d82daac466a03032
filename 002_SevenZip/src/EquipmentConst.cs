/// <summary>
/// Equipment open modes, and seat states with explicit values from zero to three.
/// </summary>
public enum EquipmentOpenType
{
	EquipmentGroup,
	UpdateStarGrop,
	ItemView
};

public enum SeateState
{
	CanNotEquip = 0,
	EquipCraftable = 1,
	EquipNOwned = 2,
	EquipOwned = 3,
}
