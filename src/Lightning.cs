using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

public class Lightning
{
    // Members
    public const float lowStrength = 3.0f;
    public const float mediumStrength = 6.0f;
    public const float highStrength = 9.0f;

    #region Constants

    protected static int imageHeight = 457;
    protected static int numFrames = 6;

    protected static List<Frame> smallAnimation = null;
    protected static int smallWidth = 86;

    protected static List<Frame> mediumAnimation = null;
    protected static int mediumWidth = 98;

    protected static List<Frame> largeAnimation = null;
    protected static int largeWidth = 134;

    #endregion

    protected DestructableObject attractor;

    public bool cast;
    protected Vector3 origin;
    protected Vector3 destination;

    protected Vector3 screenCoord;
    public Vector3 position
    {
        get { return origin; }
        set { origin = value; }
    }
    public Vector3 target
    {
        get { return destination; }
        set { destination = value; }
    }
    protected float strength;
    public float boltStrength
    {
        get { return strength; }
    }
    protected float radius;
    public float boltRadius
    {
        get { return radius; }
    }

    protected Animation currentAnimation;

    /// <summary>
    /// Begins a new instance of lightning, projectile version (no collision with objects)
    /// </summary>
    /// <param name="pos">where the lightning bolt originates</param>
    /// <param name="tar">where the lightning bolt is targeted</param>
    public Lightning(Vector3 pos, Vector3 tar, float str)
    {
        init(pos, tar, str);
    }
    public Lightning(Vector3 pos, Vector3 tar, float str, DestructableObject att)
    {
        init(pos, tar, str);
        attractor = att;
    }

    /// <summary>
    /// Initialize the variables for this instance
    /// </summary>
    /// <param name="pos">where the lightning bolt originates</param>
    /// <param name="tar">where the lightning is targeted</param>
    private void init(Vector3 pos, Vector3 tar, float str)
    {
        origin = pos;
        destination = tar;
        strength = str;

        initAnimation();

        // Strength picks the animation tier: up to 3 small, up to 6 medium, above that large.
        // Radius is integer half the frame width, so small gives 43, medium 49, large 67.
        if (strength <= lowStrength)
        {
            currentAnimation = new Animation("lightningSmall", 15, false, smallAnimation);
            radius = smallWidth / 2;
        }
        else if (strength <= mediumStrength)
        {
            currentAnimation = new Animation("lightningMedium", 15, false, mediumAnimation);
            radius = mediumWidth / 2;
        }
        else
        {
            currentAnimation = new Animation("lightningLarge", 15, false, largeAnimation);
            radius = largeWidth / 2;
        }
    }

    public static void initAnimation()
    {
        // Frames are shared statically and built once, on the first bolt; the asset library must
        // be loaded before then.
        if (smallAnimation == null)
        {
            smallAnimation = new List<Frame>();

            // Frames sit side by side in the sheet; frame i starts at i * width, so the sixth
            // small frame starts at x 430. The origin is top-centre so the bolt hangs from its
            // origin point.
            for (int i = 0; i < numFrames; i++)
                smallAnimation.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.LIGHTNING).get("LightningSmall"),
                    new Rectangle(i * smallWidth, 15, smallWidth, imageHeight), 0, new Vector2(smallWidth / 2, 0)));
        }

        if (mediumAnimation == null)
        {
            mediumAnimation = new List<Frame>();

            for (int i = 0; i < numFrames; i++)
                mediumAnimation.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.LIGHTNING).get("LightningMedium"),
                    new Rectangle(i * mediumWidth, 15, mediumWidth, imageHeight), 0, new Vector2(mediumWidth / 2, 0)));
        }

        if (largeAnimation == null)
        {
            largeAnimation = new List<Frame>();

            for (int i = 0; i < numFrames; i++)
                largeAnimation.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.LIGHTNING).get("LightningLarge"), 
                    new Rectangle(i * largeWidth, 27, largeWidth, imageHeight), 0, new Vector2(largeWidth / 2, 0)));
        }
    }

    public float getRotation()
    {
        if (target.X - position.X == 0)
        {
            return 0;
        }
        if (target.Y - position.Y == 0)
        {
            if (target.X - position.X > 0)
            {
                return (float)-Math.PI / 2;
            }
            return (float)Math.PI / 2;
        }
        // Acos of the horizontal share of the on-screen length gives the angle from the X axis;
        // the sign comes from the on-screen vertical direction.
        float angle = (float) Math.Acos((target.X - position.X) / getScreenLength());
        if (target.Y - position.Y - 0.5 * (target.Z - position.Z) > 0)
            angle *= -1;

        return -1 * (angle + (float)(Math.PI / 2));
    }

    public float getScreenLength()
    {
        // On-screen length, where Z moves a point half as far as Y does. A change of 3 in X and 4
        // in Y gives 5; a change of -10 in Z alone gives 5.
        float projectedLength = (float)Math.Sqrt(Math.Pow(target.X - position.X, 2) 
            + Math.Pow(target.Y - position.Y - 0.5 * (target.Z - position.Z), 2));
        return projectedLength;
    }

    /// <summary>
    /// Updates the lightning bolt's animation
    /// </summary>
    public void update(double elapsed)
    {
        currentAnimation.update(elapsed);
    }

    /// <summary>
    /// Returns true is the bolt animation has finished
    /// </summary>
    public bool isFinished()
    {
        return currentAnimation.isFinished;
    }

    /// <summary>
    /// Draws the current frame of the lightning bolt animation
    /// </summary>
    public void draw()
    {
        screenCoord = Camera.worldToScreen(position);
        float height = getScreenLength();
        // A zero-length bolt is drawn at twice its radius, a square-ish size, instead of
        // vanishing.
        if (height <= 0)
            height = radius * 2;
        Vector2 scale = new Vector2(1f, 1f);
        // Only stretches, never shrinks; a 914 long bolt draws at vertical scale 2 against the 457
        // high frames, and shorter bolts keep scale 1 and are limited through the height passed to
        // render.
        if (height > imageHeight)
        {
            scale = new Vector2(1f, height / imageHeight);
        }

        currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), screenCoord.Z, getRotation(), scale, height);
    }
    
    /// <summary>
    /// Causes a lightning strike to hit all nearby objects
    /// </summary>
    /// <param name="m_objectList">List of all objects that can be hit</param>
    public void strike(List<CollidableObject> m_objectList)
    {
        cast = true;

        List<DestructableObject> objectsToStrike;
        List<float> distances;
        // Only affectors are widened when collecting here, so attractors pull from farther out
        // than plain objects are hit.
        getObjectsOnPath(m_objectList, out objectsToStrike, out distances, true, false);

        float[] distancesArray = distances.ToArray();
        DestructableObject[] objArray = objectsToStrike.ToArray();

        // Sorts the objects by their distance along the bolt, so hits, attractor checks and
        // stopping happen nearest-first from the origin.
        Array.Sort(distancesArray, objArray);

        for (int i = 0; i < objArray.Length; i++)
        {
            DestructableObject obj = objArray[i];
            float distance = distancesArray[i];

            // An attractor takes no direct hit here; it spawns a side bolt toward its centre, and
            // its own hit comes when that bolt strikes.
            if (obj.isLightningAttractor)
            {
                Vector3 pos = limitLightning(distance);
                Vector3 targ = new Vector3((obj.collisionMax.X + obj.collisionMin.X) / 2,
                    (obj.collisionMax.Y + obj.collisionMin.Y) / 2,
                    (obj.collisionMax.Z + obj.collisionMin.Z) / 2);
                // Only a primary bolt (one with no attractor) may branch, so a side bolt never
                // spawns further side bolts.
                if (attractor == null)
                {
                    // The side bolt carries at most the attractor's maxAttract, and that attractor
                    // is stored in it so the side bolt skips it when finding objects on its own
                    // path.
                    Lightning attractBolt = new Lightning (pos, targ, Math.Min(strength, obj.maxAttract), obj);
                    LevelBase.addLightning(attractBolt);

                    // If the attractor can absorb the full strength, the main bolt is cut short
                    // where it met the attractor's widened box, and nothing beyond it is hit.
                    if (obj.maxAttract >= strength)
                    {
                        destination = pos;
                        break;
                    }
                }
            }
            else
            {
                HitInfo info = new HitInfo(HitType.Hit_Lightning, (int) strength, null);
                obj.takeHit(info);

                // A blocking object has already taken its hit; the bolt ends at its entry point
                // and the farther objects are spared.
                if (obj.stopLightning)
                {
                    destination = limitLightning(distance);
                    break;
                }
            }

        }

        // Uses the possibly shortened destination, so the strike lands where the bolt stopped.
        LevelBase.makeStrike(destination, strength);

        // A side bolt finally damages the attractor it was sent to, with its capped strength.
        if (attractor != null)
        {
            HitInfo info = new HitInfo(HitType.Hit_Lightning, (int)strength, null);
            attractor.takeHit(info);
        }
    }

    /// <summary>
    /// Gets a list of everything the lightning bolt will hit
    /// </summary>
    /// <param name="m_objectList">List of all objects</param>
    /// <returns>list of objects the bolt will hit</returns>
    public void getObjectsOnPath(List<CollidableObject> m_objectList, out List<DestructableObject> objectsToStrike, out List<float> distances, 
        bool reactToAffectors, bool onlyReticuleAffectingObjects)
    {
        objectsToStrike = new List<DestructableObject>();
        distances = new List<float>();

        foreach (CollidableObject obj in m_objectList)
        {
            if (obj is DestructableObject)
            {
                DestructableObject collidedObject = (DestructableObject)obj;
                // With onlyReticuleAffectingObjects set, only objects with moveLightningTarget are
                // considered; otherwise every destructable object is.
                if ((onlyReticuleAffectingObjects && collidedObject.moveLightningTarget) || !onlyReticuleAffectingObjects)
                {
                    // Destroyed objects and this bolt's own attractor are skipped, so a side bolt
                    // never reports its target as an obstacle.
                    if (!collidedObject.isDestroyed && collidedObject != attractor)
                    {
                        // Get some relevent info
                        float width = collidedObject.collisionMax.X - collidedObject.collisionMin.X;
                        float height = collidedObject.collisionMax.Y - collidedObject.collisionMin.Y;
                        float depth = collidedObject.collisionMax.Z - collidedObject.collisionMin.Z;

                        // Scale widens the box by a fraction of its own size on every side; a
                        // scale of 0.5 on a 10 wide box adds 5 on each side. It stays 0 for
                        // anything that is not an attractor.
                        float scale = 0;
                        if (collidedObject.isLightningAttractor)
                        {
                            if (reactToAffectors)
                                scale = collidedObject.attractAffectScale;
                        }

                        // The bolt's radius widens X and Z only; Y is not padded because the bolt
                        // travels vertically through it.
                        if (position.X <= collidedObject.collisionMax.X + width * scale + radius &&
                            position.X >= collidedObject.collisionMin.X - width * scale - radius &&
                            position.Y <= collidedObject.collisionMax.Y + height * scale &&
                            position.Y >= collidedObject.collisionMin.Y - height * scale &&
                            position.Z <= collidedObject.collisionMax.Z + depth * scale + radius &&
                            position.Z >= collidedObject.collisionMin.Z - depth * scale - radius)
                        {
                            // An origin already inside the widened box counts as a hit at distance
                            // 0, and the next object is checked.
                            objectsToStrike.Add(collidedObject);
                            distances.Add(0);
                            continue;
                        }

                        // First need to check intersection with the 4 sides
                        // Switched to use Z in place of X due to our awkward side position, should be just how matricies work
                        List<Vector2> points1 = new List<Vector2>();
                        // The widened box seen from the front (X, Y), corners in order so
                        // consecutive points form its four edges.
                        points1.Add(new Vector2(collidedObject.collisionMax.X + width * scale + radius, collidedObject.collisionMax.Y + height * scale));
                        points1.Add(new Vector2(collidedObject.collisionMin.X - width * scale - radius, collidedObject.collisionMax.Y + height * scale));
                        points1.Add(new Vector2(collidedObject.collisionMin.X - width * scale - radius, collidedObject.collisionMin.Y - height * scale));
                        points1.Add(new Vector2(collidedObject.collisionMax.X + width * scale + radius, collidedObject.collisionMin.Y - height * scale));

                        List<Vector2> points2 = new List<Vector2>();
                        // The same box seen from the side (Z, Y), with corners in the same order
                        // as points1 so one index walks both outlines.
                        points2.Add(new Vector2(collidedObject.collisionMax.Z + depth * scale + radius, collidedObject.collisionMax.Y + height * scale));
                        points2.Add(new Vector2(collidedObject.collisionMin.Z - depth * scale - radius, collidedObject.collisionMax.Y + height * scale));
                        points2.Add(new Vector2(collidedObject.collisionMin.Z - depth * scale - radius, collidedObject.collisionMin.Y - height * scale));
                        points2.Add(new Vector2(collidedObject.collisionMax.Z + depth * scale + radius, collidedObject.collisionMin.Y - height * scale));

                        bool intersects = false;
                        float minDist = float.MaxValue;
                        for (int size = 0; size < points1.Count; size++)
                        {
                            Vector2 point11 = points1[size];
                            Vector2 point12 = points2[size];
                            Vector2 point21;
                            Vector2 point22;

                            // The last corner wraps to the first to close the outline.
                            if (size == points1.Count - 1)
                            {
                                point21 = points1[0];
                                point22 = points2[0];
                            }
                            else
                            {
                                point21 = points1[size + 1];
                                point22 = points2[size + 1];
                            }

                            Vector2 intersect;
                            // Front view: the bolt's X/Y path against one box edge; the Z at that
                            // point along the bolt must also lie inside the box depth.
                            if (intersectionSegment(new Vector2(position.X, position.Y), new Vector2(target.X, target.Y), point11, point21, out intersect))
                            {
                                // Get the z coordinate of the intersection Vector2
                                float z = calculateZOnPoint(intersect.X, intersect.Y);
                                if (z <= collidedObject.collisionMax.Z + depth * scale + radius &&
                                    z >= collidedObject.collisionMin.Z - depth * scale - radius)
                                {
                                    intersects = true;
                                    Vector3 pos = new Vector3(intersect, z);
                                    float dist = distance(position, pos);
                                    if (dist < minDist)
                                        minDist = dist;
                                }
                            }
                            // Side view: the same test in Z/Y, with X recovered from the bolt and
                            // checked against the box width. Together the two views catch paths
                            // that are edge-on in one of them.
                            if (intersectionSegment(new Vector2(position.Z, position.Y), new Vector2(target.Z, target.Y), point12, point22, out intersect))
                            {
                                // Get the x coordinate of the intersection Vector2
                                float x = calculateXOnPoint(intersect.X, intersect.Y);
                                if (x <= collidedObject.collisionMax.X + width * scale + radius &&
                                    x >= collidedObject.collisionMin.X - width * scale - radius)
                                {
                                    intersects = true;
                                    Vector3 pos = new Vector3(x, intersect.Y, intersect.X);
                                    float dist = distance(position, pos);
                                    if (dist < minDist)
                                        minDist = dist;
                                }
                            }
                        }

                        // The smallest entry distance over all edges is kept, so sorting orders
                        // objects by where the bolt first reaches them.
                        if (intersects)
                        {
                            distances.Add(minDist);
                            objectsToStrike.Add(collidedObject);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets a vector3 representing the position of the lightning bolt a given distance away
    /// </summary>
    /// <param name="length">the distance from the lightning origin</param>
    /// <returns>a vector representing the position of the end of the bolt</returns>
    public Vector3 limitLightning(float length)
    {
        // Moves length units from the origin along the unit direction; with origin (0,0,0), target
        // (0,10,0) and length 4 the result is (0,4,0). Origin and target must differ or the
        // division is by zero.
        return position + ((target - position) / (target - position).Length()) * length;
    }

    /// <summary>
    /// Calculates what the z value is for a point on a frontal view based on the x and y values
    /// </summary>
    /// <param name="px">The x coordinate of the point</param>
    /// <param name="py">The y coordinate of the point</param>
    public float calculateZOnPoint(float px, float py)
    {
        float z = position.Z;
        if (position.X != target.X)
            z = ((px - position.X) / (target.X - position.X)) * (target.Z - position.Z) + position.Z;
        else if (position.Y != target.Y)
        {
            z = ((py - position.Y) / (target.Y - position.Y)) * (target.Z - position.Z) + position.Z;
        }
        return z;
    }

    /// <summary>
    /// Calculates what the x value is for a point on a side view based on the z and y values
    /// </summary>
    /// <param name="pz">The z coordinate of the point</param>
    /// <param name="py">The y coordinate of the point</param>
    public float calculateXOnPoint(float pz, float py)
    {
        float x = position.X;
        if (position.Z != target.Z)
            x = ((pz - position.Z) / (target.Z - position.Z)) * (target.X - position.X) + position.X;
        else if (position.Y != target.Y)
        {
            x = ((py - position.Y) / (target.Y - position.Y)) * (target.X - position.X) + position.X;
        }
        return x;
    }

    /// <summary>
    /// Calculates the distance between 2 points in 3D
    /// </summary>
    /// <param name="pointA">point A</param>
    /// <param name="pointB">point B</param>
    public static float distance(Vector3 pointA, Vector3 pointB)
    {
        float distance = (float)Math.Sqrt(Math.Pow(pointB.X - pointA.X, 2) + Math.Pow(pointB.Y - pointA.Y, 2) + Math.Pow(pointB.Z - pointA.Z, 2));
        return distance;
    }

    /// <summary>
    /// Gets the point of intersection for 2 lines (not segments)
    /// </summary>
    /// <param name="point1">Line 1 point 1</param>
    /// <param name="point2">Line 1 point 2</param>
    /// <param name="point3">Line 2 point 1</param>
    /// <param name="point4">Line 2 point 2</param>
    /// <param name="intersect">the point of intersection if the intersect is true else 0,0</param>
    /// <returns>true if there is a single line intersection, false otherwise</returns>
    public static bool intersection(Vector2 point1, Vector2 point2, Vector2 point3, Vector2 point4, out Vector2 intersect)
    {
        return intersection(point1.X, point1.Y, point2.X, point2.Y, point3.X, point3.Y, point4.X, point4.Y, out intersect);
    }
    public static bool intersection(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out Vector2 intersect)
    {
        // Zero when the two lines are parallel or either pair of points coincides; no single
        // crossing exists then.
        float divisor = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        if (divisor == 0)
        {
            intersect = new Vector2(0, 0);
            return false;
        }
        // Standard two-line intersection from the determinant form; both coordinates share the
        // divisor.
        float x0 = (x1 * y2 - y1 * x2) * (x3 - x4) - (x1 - x2) * (x3 * y4 - y3 * x4);
        float y0 = (x1 * y2 - y1 * x2) * (y3 - y4) - (y1 - y2) * (x3 * y4 - y3 * x4);
        intersect = new Vector2(x0 / divisor, y0 / divisor);
        return true;
    }

    /// <summary>
    /// Gets the point of intersection for 2 line segments
    /// </summary>
    /// <param name="point1">Line 1 point 1</param>
    /// <param name="point2">Line 1 point 2</param>
    /// <param name="point3">Line 2 point 1</param>
    /// <param name="point4">Line 2 point 2</param>
    /// <param name="intersect">the point of intersection if the intersect is true else 0,0</param>
    /// <returns>true if there is a single segment intersection, false otherwise</returns>
    public static bool intersectionSegment(Vector2 point1, Vector2 point2, Vector2 point3, Vector2 point4, out Vector2 intersect)
    {
        return intersectionSegment(point1.X, point1.Y, point2.X, point2.Y, point3.X, point3.Y, point4.X, point4.Y, out intersect);
    }
    public static bool intersectionSegment(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out Vector2 intersect)
    {
        float divisor = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        if (divisor == 0)
        {
            intersect = new Vector2(0, 0);
            return false;
        }
        float x0 = (x1 * y2 - y1 * x2) * (x3 - x4) - (x1 - x2) * (x3 * y4 - y3 * x4);
        float y0 = (x1 * y2 - y1 * x2) * (y3 - y4) - (y1 - y2) * (x3 * y4 - y3 * x4);
        intersect = new Vector2(x0 / divisor, y0 / divisor);

        // Floating tolerance for the bounds test. Box edges are axis-aligned, so one of their
        // ranges has zero width, and without the margin rounding would reject real crossings.
        float margin = 0.001f;
        // The point must lie within the bounding ranges of both segments, which, given it lies on
        // both lines, puts it on both segments.
        if (intersect.X <= Math.Max(x1, x2) + margin && intersect.X >= Math.Min(x1, x2) - margin && 
            intersect.Y <= Math.Max(y1, y2) + margin && intersect.Y >= Math.Min(y1, y2) - margin &&
            intersect.X <= Math.Max(x3, x4) + margin && intersect.X >= Math.Min(x3, x4) - margin &&
            intersect.Y <= Math.Max(y3, y4) + margin && intersect.Y >= Math.Min(y3, y4) - margin)
            return true;

        return false;
    }
}
