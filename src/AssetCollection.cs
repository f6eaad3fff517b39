/*
 * Maps asset names to Asset objects, filled through addAsset and read through get or the string
 * indexer; Dictionary rules apply, so duplicate or unknown names throw.
 */
using System.Collections.Generic;

public class AssetCollection
{
    public Dictionary<string, Asset> assets;
    public AssetCollection()
    {
        assets = new Dictionary<string, Asset>();
    }

    public void addAsset(string assetName, Asset asset)
    {
        assets.Add(assetName, asset);
    }

    public Asset get(string assetName)
    {
        return assets[assetName];
    }

    public Asset this[string assetName]
    {
        get { return get(assetName); }
    }
}
