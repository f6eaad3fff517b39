using Microsoft.Xna.Framework;

/// <summary>
/// Value type, so assignment copies every field. copy() keeps the same ID and delay, so a copied
/// hit still counts as the same explosion.
/// </summary>
public struct HitInfo
{
    public HitType type;	// tells what kind of damage the violence caused
    public int power;		// how hard the effect hit
    public DestructableObject instigator;	// reference to the instigator
    public int ID; 			//Unique, wrapping ID that keeps track of the recency of an explosion
    public double delay;	//An amount of time to wait before this explosion occurs

    private static int nextID = 0;

    public HitInfo(HitType type, int power, DestructableObject instigator)
    {
        this.type = type;
        this.power = power;
        this.instigator = instigator;
        this.ID = getNextID();
        delay = 0;
    }

    /// <summary>
    /// Takes the ID as given and does not advance the shared counter. Used when a hit must keep the
    /// identity of an earlier one.
    /// </summary>
    public HitInfo(HitType type, int power, DestructableObject instigator, int ID)
    {
        this.type = type;
        this.power = power;
        this.instigator = instigator;
        this.ID = ID;
        delay = 0;
    }

    public HitInfo copy()
    {
        return new HitInfo(this.type, this.power, this.instigator, this.ID) { delay = this.delay };
    }

    /// <summary>
    /// Pre-increments, so the first ID handed out is 1. Past int.MaxValue the unchecked addition
    /// wraps to int.MinValue.
    /// </summary>
    private static int getNextID(){
        nextID++;
        return nextID;
    }
}
