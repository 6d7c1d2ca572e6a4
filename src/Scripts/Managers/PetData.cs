// Pet states as MainCharacter compares them with a pet's TypePet: Pet_10, the running pet, is the Ground kind
// (it starts running through its animator's "beginrun"; flying pets play "begin").
public static class PetData
{
    public static class enumPetConfigState
    {
        public const PetConfigParams.PetConfig.TypePet Pet_10 = PetConfigParams.PetConfig.TypePet.Ground;
    }
}
