/*
 * Builds the game's collidable objects from a type code and a 3D position. Each overload maps a
 * TypeEnum value to one class: BoundryObject, PersonObject, VehicleObject, BuildingObject,
 * ExplosiveObject, ChargerObject, AbsorberObject, WaterpropObject, HandOfThor, ViewableObject or
 * ParticleObject. The enum overload asks that class's Type.getType for its type data. The Type
 * overload instead casts the type object it is given. The SpawnPoint overload builds through the
 * enum overload and then ties the object to its spawner. Values with no case give null.
 */
using Microsoft.Xna.Framework;
using System;

public static class ObjectFactory
{
    /// <summary>
    /// Values are numbered from 0 in the listed order and stored as short, so inserting a member
    /// shifts the number of every later member. Both switches below need a case for any new member
    /// that should be built.
    /// </summary>
    public enum TypeEnum : short { Human, SmallBuilding, MedBuilding, LargeBuilding, Skyscraper, GasStation, GasTank, Powerline, Powerline2, Powerline3, Powerline4, Transformer, Transformer2, Tree, LightningRod, Tower, Car, GasTruck, Helicopter, Elephant, FireHydrant, WaterTower,
        FrontCloud, BackCloud, Sky, Hills, Street, SideBoundry, HeightBoundry, DepthBoundry, HandOfThor,
        Fire, Smoke, Explosion, ElectricityBig, ElectricityMed, ElectricitySmall, Rubble, Water, PowerBar, ScoreBoard, DollarSign, LightningSymbol,
        StrikeSmall, StrikeMed, StrikeLarge, Pope, WetEffect, FireTruck, HumanLeft, SmallCloud,
        TutSign1, TutSign2, TutSign3
    };

    /// <summary>
    /// Precondition: the spawner's type has a case in the enum overload, because setSpawnPoint is
    /// called on whatever that overload returns.
    /// </summary>
    public static CollidableObject get(SpawnPoint spawner)
    {
        CollidableObject ob = get(spawner.getType(), spawner.getPosition());
        ob.setSpawnPoint(spawner);
        return ob;
    }

    /// <summary>
    /// The same TypeEnum value picks the same class each time; for example, Elephant goes to
    /// VehicleObject and Tree to AbsorberObject.
    /// </summary>
    public static CollidableObject get(TypeEnum type, Vector3 placement)
    {
        switch(type)
        {
            // All three boundary kinds share BoundryObject and are told apart only by the type
            // data getType returns.
            case TypeEnum.SideBoundry:
            case TypeEnum.HeightBoundry:
            case TypeEnum.DepthBoundry:
                {
                    return new BoundryObject(BoundryObject.Type.getType(type), placement);
                }
            case TypeEnum.Human:
            case TypeEnum.Pope:
            case TypeEnum.HumanLeft:
                {
                    return new PersonObject(PersonObject.Type.getType(type), placement);
                }
            // Elephant and FireTruck are grouped with the vehicles here, so they are built as
            // VehicleObject.
            case TypeEnum.Car:
            case TypeEnum.GasTruck:
            case TypeEnum.Helicopter:
            case TypeEnum.Elephant:
            case TypeEnum.FireTruck:
                {
                    return new VehicleObject(VehicleObject.Type.getType(type), placement);
                }
            case TypeEnum.SmallBuilding:
            case TypeEnum.MedBuilding:
            case TypeEnum.LargeBuilding:
            case TypeEnum.Skyscraper:
                {
                    return new BuildingObject(BuildingObject.Type.getType(type), placement);
                }
            // Only GasStation and GasTank become ExplosiveObject; GasTruck is built as a vehicle
            // above.
            case TypeEnum.GasStation:
            case TypeEnum.GasTank:
                {
                    return new ExplosiveObject(ExplosiveObject.Type.getType(type), placement);
                }
            case TypeEnum.Powerline:
            case TypeEnum.Powerline2:
            case TypeEnum.Powerline3:
            case TypeEnum.Powerline4:
            case TypeEnum.Transformer:
            case TypeEnum.Transformer2:
                {
                    return new ChargerObject(ChargerObject.Type.getType(type), placement);
                }
            case TypeEnum.Tree:
            case TypeEnum.LightningRod:
            case TypeEnum.Tower:
                {
                    return new AbsorberObject(AbsorberObject.Type.getType(type), placement);
                }
            case TypeEnum.FireHydrant:
            case TypeEnum.WaterTower:
                {
                    return new WaterpropObject(WaterpropObject.Type.getType(type), placement);
                }
            // HandOfThor is its own class with a single matching value.
            case TypeEnum.HandOfThor:
                {
                    return new HandOfThor(HandOfThor.Type.getType(type), placement);
                }
            // The three tutorial signs are built as ViewableObject along with the scenery, not as
            // particles.
            case TypeEnum.FrontCloud:
            case TypeEnum.BackCloud:
            case TypeEnum.Sky:
            case TypeEnum.Hills:
            case TypeEnum.Street:
            case TypeEnum.TutSign1:
            case TypeEnum.TutSign2:
            case TypeEnum.TutSign3:
                {
                    return new ViewableObject(ViewableObject.Type.getType(type), placement);
                }
            // SmallCloud is built as a particle, unlike FrontCloud and BackCloud above.
            case TypeEnum.Fire:
            case TypeEnum.Smoke:
            case TypeEnum.Explosion:
            case TypeEnum.ElectricityBig:
            case TypeEnum.ElectricityMed:
            case TypeEnum.ElectricitySmall:
            case TypeEnum.Rubble:
            case TypeEnum.Water:
            case TypeEnum.DollarSign:
            case TypeEnum.LightningSymbol:
            case TypeEnum.WetEffect:
            case TypeEnum.SmallCloud:
                {
                    return new ParticleObject(ParticleObject.Type.getType(type), placement);
                }
            // PowerBar, ScoreBoard, StrikeSmall, StrikeMed and StrikeLarge reach here and give
            // null, as does any short value cast to TypeEnum outside the list.
            default:
                {
                    return null;
                }
        }
    }

    /// <summary>
    /// Dispatches on type.myType and casts the given object to the matching class's Type. The cast
    /// throws InvalidCastException if the object is not that subclass, so myType and the object's
    /// class must agree. Its case lists mirror the enum overload and must change together with it.
    /// </summary>
    public static CollidableObject get(CollidableObject.Type type, Vector3 placement)
    {
        switch (type.myType)
        {
            case TypeEnum.SideBoundry:
            case TypeEnum.HeightBoundry:
            case TypeEnum.DepthBoundry:
                {
                    return new BoundryObject((BoundryObject.Type)type, placement);
                }
            case TypeEnum.Human:
            case TypeEnum.Pope:
            case TypeEnum.HumanLeft:
                {
                    return new PersonObject((PersonObject.Type) type, placement);
                }
            case TypeEnum.Car:
            case TypeEnum.GasTruck:
            case TypeEnum.Helicopter:
            case TypeEnum.Elephant:
            case TypeEnum.FireTruck:
                {
                    return new VehicleObject((VehicleObject.Type) type, placement);
                }
            case TypeEnum.SmallBuilding:
            case TypeEnum.MedBuilding:
            case TypeEnum.LargeBuilding:
            case TypeEnum.Skyscraper:
                {
                    return new BuildingObject((BuildingObject.Type) type, placement);
                }
            case TypeEnum.GasStation:
            case TypeEnum.GasTank:
                {
                    return new ExplosiveObject((ExplosiveObject.Type) type, placement);
                }
            case TypeEnum.Powerline:
            case TypeEnum.Powerline2:
            case TypeEnum.Powerline3:
            case TypeEnum.Powerline4:
            case TypeEnum.Transformer:
            case TypeEnum.Transformer2:
                {
                    return new ChargerObject((ChargerObject.Type) type, placement);
                }
            case TypeEnum.Tree:
            case TypeEnum.LightningRod:
            case TypeEnum.Tower:
                {
                    return new AbsorberObject((AbsorberObject.Type) type, placement);
                }
            case TypeEnum.FireHydrant:
            case TypeEnum.WaterTower:
                {
                    return new WaterpropObject((WaterpropObject.Type) type, placement);
                }
            case TypeEnum.HandOfThor:
                {
                    return new HandOfThor((HandOfThor.Type) type, placement);
                }
            case TypeEnum.FrontCloud:
            case TypeEnum.BackCloud:
            case TypeEnum.Sky:
            case TypeEnum.Hills:
            case TypeEnum.Street:
            case TypeEnum.TutSign1:
            case TypeEnum.TutSign2:
            case TypeEnum.TutSign3:
                {
                    return new ViewableObject((ViewableObject.Type) type, placement);
                }
            case TypeEnum.Fire:
            case TypeEnum.Smoke:
            case TypeEnum.Explosion:
            case TypeEnum.ElectricityBig:
            case TypeEnum.ElectricityMed:
            case TypeEnum.ElectricitySmall:
            case TypeEnum.Rubble:
            case TypeEnum.Water:
            case TypeEnum.DollarSign:
            case TypeEnum.LightningSymbol:
            case TypeEnum.WetEffect:
            case TypeEnum.SmallCloud:
                {
                    return new ParticleObject((ParticleObject.Type) type, placement);
                }
            // Gives the same null result for unhandled values as the enum overload.
            default:
                {
                    return null;
                }
        }
    }
}
