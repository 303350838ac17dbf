/*
 * Keeps loaded Unity objects in two in-memory maps, one per Scope, each keyed first by the
 * requested Type and then by resource path, so repeated Load calls return the same object instead
 * of reloading it. Load looks in the Permanent map, then the Scene map, and on a miss goes to
 * Resources. It combines a color image with an optional ".alpha" companion into one texture, and
 * wraps it in a Sprite when a Sprite was asked for. When no asset of the requested type exists,
 * sprites and textures fall back to JPEG bytes stored as TextAssets, optionally passed through a
 * raw-texture file cache on disk. Every result, including null, is written back into the requested
 * scope, and Clear empties a scope, destroying its sprites in play mode unless a permanent entry
 * still holds them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ResourceCache
{
    /// <summary>
    /// Outer level of a scope's cache: maps the requested object Type to the per-path cache for
    /// that type, so the same path loaded as Sprite and as Texture2D is kept in separate entries.
    /// </summary>
    public class ResourceTypeMap : Dictionary<Type, ResourceTypeMap.ResourceTypeCache>
    {
        public class ResourceTypeCache : Dictionary<string, UnityEngine.Object>
        {
        }

        public ResourceTypeMap()
        {
        }

        /// <summary>
        /// Returns the per-path cache for t, adding an empty one the first time a type is seen, so
        /// callers never get null, and even a lookup for an unseen type leaves an empty entry
        /// behind.
        /// </summary>
        public ResourceTypeCache GetOrCreate(Type t)
        {
            ResourceTypeCache cache;
            if (!TryGetValue(t, out cache))
            {
                Add(t, cache = new ResourceTypeCache() );
            }
            return cache;
        }
    }

    public enum Scope
    {
        Permanent,
        Scene
    }

    const string JPEG_SUFFIX = ".jpg";
    const string JPEG_ALPHA_SUFFIX = ".alpha.jpg";

    /// <summary>
    /// One slot per Scope value, indexed by the enum's integer value, so the array length follows
    /// the enum's member count (two here); slots are created lazily by GetMap.
    /// </summary>
    static ResourceTypeMap[] resourceTypeMap = new ResourceTypeMap[Enum.GetNames( typeof( Scope ) ).Length];

    /// <summary>
    /// Creates the scope's map on first use; Clear reads the array directly instead, so clearing a
    /// scope that was never used does nothing.
    /// </summary>
    static ResourceTypeMap GetMap( Scope scope )
    {
        ResourceTypeMap map;
        if( resourceTypeMap[( int )scope] == null )
        {
            map = resourceTypeMap[( int )scope] = new ResourceTypeMap();
        }
        else
        {
            map = resourceTypeMap[( int )scope];
        }

        return map;
    }

    public static void Clear( Scope scope )
    {
        ResourceTypeMap map = resourceTypeMap[( int )scope];
        if( map != null )
        {
            if( Application.isPlaying )
            {
                // Need to special case sprites here, because
                //The destroy call fails when in playmode 
                //it actually destroys "the sprite component" not the actual UnityEngine.Sprite 
                var cache = map.GetOrCreate( typeof( Sprite ) );
                // A null value here is the marker StoreValue writes for an entry owned by
                // Permanent, and the "as Sprite" test skips it, so a permanently held sprite is
                // not destroyed by a scene clear.
                foreach( KeyValuePair<string, UnityEngine.Object> kvp in cache )
                {
                    Sprite sprite = kvp.Value as Sprite;
                    if( sprite != null )
                    {
                        MaybeReleaseSprite( sprite, scope, kvp.Key );
                    }
                }
            }

            // Clearing Permanent also removes, for each permanent key, the matching null marker in
            // the Scene map, so later scene lookups miss instead of returning a stale null; real
            // scene objects under the same key stay in place.
            if( scope == Scope.Permanent )
            {
                foreach( KeyValuePair<Type, ResourceTypeMap.ResourceTypeCache> typeKvp in map )
                {
                    var sceneCache = GetOrCreate( Scope.Scene, typeKvp.Key );
                    foreach( string key in typeKvp.Value.Keys )
                    {
                        UnityEngine.Object o;
                        if( sceneCache.TryGetValue( key, out o ) && o == null )
                        {
                            sceneCache.Remove( key );
                        }
                    }
                }
            }

            // Only the entries are dropped; the map object stays in its slot and GetMap reuses it.
            map.Clear();
        }
    }

    /// <summary>
    /// For example, clearing Scene with key "ui/icon" looks up "ui/icon" in the permanent Sprite
    /// cache: a live permanent sprite there keeps the scene sprite alive, while a missing or null
    /// entry lets it be destroyed.
    /// </summary>
    static void MaybeReleaseSprite( Sprite sprite, Scope scope, string key )
    {
        // when used in a Scene, sprite should only be destroyed if there is not a persistent Sprite 
        if( scope == Scope.Scene )
        {
            ResourceTypeMap map = GetMap( Scope.Permanent );
            var cache = map.GetOrCreate( typeof( Sprite ) );
            UnityEngine.Object o;
            cache.TryGetValue( key, out o );
            if( o == null )
            {
                GameObjectUtils.Destroy( sprite );
            }
        }
        // when asked to clear a Permanent scope sprite, destroy it unconditionally.  
        else
        {
            GameObjectUtils.Destroy( sprite );
        }
    }

    /// <summary>
    /// Scene is cleared first so its sprite release can still consult the permanent sprites;
    /// clearing Permanent first would empty that map and every scene sprite would then be
    /// destroyed.
    /// </summary>
    public static void ClearAllScopes()
    {
        Clear( Scope.Scene );
        Clear( Scope.Permanent );
    }


    public static void LoadSpriteIntoImage( string resourcePath, Image img )
    {
        LoadSpriteIntoImage( resourcePath, img, Scope.Permanent );
    }

    public static void LoadSpriteIntoImage( string resourcePath, Image img, Scope scope )
    {
        // A null image or empty path does nothing, and if the load yields null the image keeps its
        // current sprite.
        if( img != null && !string.IsNullOrEmpty( resourcePath ) )
        {
            // Always disable JpegLoader first, or it might overwrite the image we load from resources.
            var jpegLoader = img.GetComponent<com.torvinex.jpeg.JpegLoader>();
            if( jpegLoader != null )
            {
                jpegLoader.enabled = false;
            }

            Sprite sprite = ResourceCache.Load<Sprite>(resourcePath, scope);
            if( sprite != null )
            {
                img.sprite = sprite;
            }
        }
    }

    public static T Load<T>(string resourcePath,  Scope scope) where T: UnityEngine.Object
    {
        return (T)Load( resourcePath, typeof( T), scope );
    }

    /// <summary>
    /// Overloads without a scope cache the result as Permanent.
    /// </summary>
    public static T Load<T>(string resourcePath) where T : UnityEngine.Object
    {
        return ( T )Load( resourcePath, typeof( T ), Scope.Permanent );
    }

    public static UnityEngine.Object Load(string resourcePath, Type resourceType)
    {
        return Load( resourcePath, resourceType, Scope.Permanent );
    }


    /// <summary>
    /// Permanent takes precedence, so an object cached in both scopes is returned from the
    /// permanent map. A stored null counts as found, so a path whose load failed is not retried
    /// until its scope is cleared.
    /// </summary>
    static bool TryGetValue( string resourcePath, Type resourceType, out UnityEngine.Object value )
    {
        bool found = TryGetValue( resourcePath, resourceType, Scope.Permanent, out value );
        if( !found )
        {
            found = TryGetValue( resourcePath, resourceType, Scope.Scene, out value );
        }
        return found;
    }

    /// <summary>
    /// Uses GetOrCreate, so even a miss leaves an empty cache for the type in that scope.
    /// </summary>
    static bool TryGetValue( string resourcePath, Type resourceType, Scope scope, out UnityEngine.Object value )
    {
        ResourceTypeMap map = GetMap( scope );
        var cache = map.GetOrCreate( resourceType );
        return cache.TryGetValue( resourcePath, out value );
    }

    static ResourceTypeMap.ResourceTypeCache GetOrCreate ( Scope scope, Type resourceType)
    {
        ResourceTypeMap map = GetMap( scope );
        return map.GetOrCreate( resourceType );
    }

    /// <summary>
    /// Replaces any earlier entry under the path. A permanent store also writes null under the same
    /// path in the Scene map, marking the object as owned by Permanent, so Clear(Scene) skips it
    /// and Clear(Permanent) later removes the marker.
    /// </summary>
    static void StoreValue( Scope scope, string resourcePath, UnityEngine.Object value, Type resourceType )
    {
        var cache = GetOrCreate( scope, resourceType );
        cache[resourcePath] = value;

        if( scope == Scope.Permanent )
        {
            var sceneCache = GetOrCreate( Scope.Scene, resourceType);
            sceneCache[resourcePath] = null;
        }
    }


    /// <summary>
    /// The result, whether found or built, is stored in the requested scope at the end, so asking
    /// with Permanent for something first cached in Scene moves ownership to Permanent and the
    /// scene entry becomes the null marker.
    /// </summary>
    public static UnityEngine.Object Load(string resourcePath, Type resourceType, Scope scope)
    {
        // An empty path returns null without touching either cache.
        if( string.IsNullOrEmpty( resourcePath ) )
        {
            return null;
        }

        UnityEngine.Object resource = null;
        UnityEngine.Object alphaImage = null;

		if (!TryGetValue( resourcePath, resourceType, out resource))
        {
            resource = Resources.Load( resourcePath, resourceType );
		    // The alpha companion sits beside the main asset with ".alpha" appended, e.g.
		    // "ui/icon" and "ui/icon.alpha", and is loaded as the same type.
		    alphaImage = Resources.Load( resourcePath + ".alpha", resourceType );

            var isSprite = resourceType == typeof( Sprite );
            var isTexture2D = resourceType == typeof( Texture2D );

		    // Runs only for sprites that have both a color and an alpha asset; if the asset loaded
		    // but needs no combining, neither branch runs and it is returned as loaded.
		    if (resource && isSprite && alphaImage)
		    {
				    //try load color Texture2D as a Sprite
				    Texture2D originalTexture = (resource as Sprite).texture;
				    if (originalTexture)
				    {
						    //try load alpha Texture2D as a Sprite
						    Texture2D alphaTexture = (alphaImage as Sprite).texture;
						    if (alphaTexture)
						    {
							    //combine the two textures
						        Texture2D combinedTexture = TextureUtils.CombineTexture2D(originalTexture, alphaTexture, 1f);

				                originalTexture = combinedTexture;

                                // In the editor outside play mode, created textures and sprites
                                // are hidden and not saved, so they stay out of scene and asset
                                // data.
                                if( Application.isEditor && !Application.isPlaying )
                                {
                                    originalTexture.hideFlags = HideFlags.HideAndDontSave;
                                }
						    }
				    }

                    // store composite texture forever as a Texture2D
                    if( isSprite )
                    {
                        // The combined texture, or the sprite's own texture if the alpha texture
                        // was missing, is cached as Texture2D under the same path, so a later
                        // Texture2D load of that path gets it from the cache.
                        StoreValue( scope, resourcePath, originalTexture, typeof( Texture2D ) );
                    }

					if (originalTexture)
					{
						originalTexture.name = resourcePath;

                        // convert the composite texture to a Sprite if it needed
                        if( isSprite )
                        {
                            // covert the texture to a Sprite
						    resource = Sprite.Create(originalTexture, new Rect(0, 0, originalTexture.width, originalTexture.height), new Vector2(0.5f, 0.5f));

                            if( Application.isEditor && !Application.isPlaying )
                            {
                                resource.hideFlags = HideFlags.HideAndDontSave;
                            }
						    resource.name = resourcePath;
                        }
                        else
                        {
                            resource = originalTexture;
                        }
					}
			}
			else if (!resource)
			{
                // Only sprites and textures have a fallback; for other types resource stays null
                // and that null is cached.
                if( isSprite || isTexture2D )
                {
                    Texture2D texture = null;

                    // if a texture is being loaded as a sprite, check to see if there is a cached texture to reuse.
                    if( isSprite )
                    {
                        // A texture cached earlier under this path, by this branch or by the alpha
                        // branch above, is reused instead of decoding the bytes again; only the
                        // requested scope is checked.
                        ResourceTypeMap.ResourceTypeCache cache = ResourceCache.GetOrCreate( scope, typeof( Texture2D ) );
                        UnityEngine.Object textureObject;
                        if( cache.TryGetValue( resourcePath, out textureObject ) )
                        {
                            texture = (Texture2D)textureObject;
                        }
                    }

                    // if there was no cached texture, build it from the file.
                    if( !texture )
                    {
					    // The fallback reads JPEG bytes from TextAssets named with the suffix,
					    // e.g. "ui/icon.jpg" and "ui/icon.alpha.jpg".
					    texture = LoadTextureFromBytes( resourcePath + JPEG_SUFFIX );

					    if (texture)
					    {
						    //try load alpha version
                            Texture2D alphaTexture = LoadTextureFromBytes( resourcePath + JPEG_ALPHA_SUFFIX );

						    if (alphaTexture)
						    {
							    //combine the two textures
						        Texture2D combinedTexture = TextureUtils.CombineTexture2D(texture, alphaTexture, 1f);

						        // The decoded sources are destroyed as soon as they are combined;
						        // only the combined texture is kept.
						        UnityEngine.Object.DestroyImmediate(texture);
								UnityEngine.Object.DestroyImmediate(alphaTexture);

						        texture = combinedTexture;

                                if( Application.isEditor && !Application.isPlaying )
                                {
                                    texture.hideFlags = HideFlags.HideAndDontSave;
                                }
							}
						}

                        // if this is a sprite, store it as a Texture2D
                        if( isSprite )
                        {
                            // Cached as Texture2D before any wrapping, the same way the alpha
                            // branch above does it.
                            StoreValue( scope, resourcePath, texture, typeof( Texture2D ) );
                        }
				    }

                    // texture is loaded, convert to Sprite if it needs to be.
                    if( texture )
						{
                        texture.name = resourcePath;

                        if( isSprite )
                        {
						    resource = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

                            if( Application.isEditor && !Application.isPlaying )
                            {
                                resource.hideFlags = HideFlags.HideAndDontSave;
                            }

						    resource.name = resourcePath;
                        }
                        else
                        {
                            resource = texture;
                        }
					}
                }
			}
		}

        // Stores whatever was found or built, including null, which is how failed paths end up
        // cached.
        StoreValue( scope, resourcePath, resource, resourceType );
        return resource;
    }

    /// <summary>
    /// Goes through a disk cache when the precaching setting is CacheToDisk. Cache files live in
    /// the temporary cache folder, named by the path with '/' replaced by '-', e.g. "ui/icon.jpg"
    /// becomes "ui-icon.jpg". Each holds width, height, texture format and byte count as 32-bit
    /// ints, followed by the raw texture bytes, so a hit skips JPEG decoding.
    /// </summary>
    static Texture2D LoadTextureFromBytes( string resourcePath )
    {
        Texture2D t = null;

        if( ( PlayerPrefKeys.PrecachingValueCached == PlayerPrefKeys.PrecachingTypes.CacheToDisk ) )
        {
            string file = System.IO.Path.Combine( Application.temporaryCachePath, resourcePath.Replace( '/', '-' ) );
            if( System.IO.File.Exists( file ) )
            {
                using( System.IO.FileStream s = System.IO.File.OpenRead( file ) )
                {
                    using( System.IO.BinaryReader reader = new System.IO.BinaryReader( s ) )
                    {
                        int w = reader.ReadInt32();
                        int h = reader.ReadInt32();
                        TextureFormat format = ( TextureFormat )reader.ReadInt32();
                        int size = reader.ReadInt32();
                        byte[] textureBytes = reader.ReadBytes( size );
                        t = new Texture2D( w, h, format, false, false );
                        // The raw bytes must fit the width, height and format read just before
                        // them, which is the layout the writer below produces.
                        t.LoadRawTextureData( textureBytes );
                        t.Apply();
                        t.name = resourcePath;
                        if( Application.isEditor && !Application.isPlaying )
                        {
                            t.hideFlags = HideFlags.HideAndDontSave;
                        }
                    }
                }
            }
        }

        // NOTE: grab our sprite only if it wasn't pulled from the Disk Cache
        if( !t )
        {
            // Runs on a disk-cache miss or when disk caching is off; returns null when no
            // TextAsset exists at the path.
            TextAsset resource = UnityEngine.Resources.Load<TextAsset>( resourcePath );

            if( resource )
            {
                // The 1x1 size and format are placeholders; LoadImage resizes the texture to the
                // image. It stays readable only when its raw data is written to the disk cache.
                t = new Texture2D( 1, 1, TextureFormat.ARGB4444, false, false );
                t.LoadImage( resource.bytes, PlayerPrefKeys.PrecachingValueCached != PlayerPrefKeys.PrecachingTypes.CacheToDisk );
                t.name = resourcePath;
                if( Application.isEditor && !Application.isPlaying )
                {
                    t.hideFlags = HideFlags.HideAndDontSave;
                }

                if( PlayerPrefKeys.PrecachingValueCached == PlayerPrefKeys.PrecachingTypes.CacheToDisk )
                {
                    string file = System.IO.Path.Combine( Application.temporaryCachePath, resourcePath.Replace( '/', '-' ) );
                    // Written right after decoding, so the next call for this path reads raw data
                    // instead of decoding the JPEG again.
                    using( System.IO.FileStream s = System.IO.File.OpenWrite( file ) )
                    {
                        using( System.IO.BinaryWriter writer = new System.IO.BinaryWriter( s ) )
                        {
                            writer.Write( t.width );
                            writer.Write( t.height );
                            writer.Write( ( int )t.format );
                            byte[] textureBytes = t.GetRawTextureData();
                            writer.Write( textureBytes.Length );
                            writer.Write( textureBytes );
                            writer.Close();
                        }
                    }
                }
            }
        }

        return t;
    }

    /// <summary>
    /// Also true for ".alpha.jpg" paths; a null path throws.
    /// </summary>
    public static bool IsJpeg( string newResourcePath )
    {
        return newResourcePath.EndsWith( JPEG_SUFFIX );
    }

    /// <summary>
    /// E.g. "ui/icon.jpg" becomes "ui/icon" and "ui/icon.alpha.jpg" becomes "ui/icon.alpha"; other
    /// paths come back unchanged.
    /// </summary>
    public static string RemoveJpegSuffix( string newResourcePath )
    {
        if( IsJpeg(newResourcePath) )
        {
            newResourcePath = newResourcePath.Substring( 0, newResourcePath.Length - JPEG_SUFFIX.Length );
        }
        return newResourcePath;
    }
}
