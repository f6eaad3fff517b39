/*
 * Holds sound effect assets keyed by name; get and the indexer both throw KeyNotFoundException for
 * a name never added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

public class AudioAssetCollection
{
	public Dictionary<string, AudioAsset> assets;
	
	public AudioAssetCollection()
	{
		assets = new Dictionary<string, AudioAsset>();
	}

	public void addAsset(String assetName, AudioAsset asset)
	{
		// Dictionary.Add throws on a duplicate name, so each name can be added only once.
		assets.Add(assetName, asset);
	}

	public AudioAsset get(String assetName)
	{
		return assets[assetName];
	}

	public AudioAsset this[String assetName]
	{
		get { return get(assetName); }
	}
}
