/*
 * Caches Unity sprites under string keys, built from loose PNG files, from PNG plus XML atlas
 * pairs, or from image bytes, and keeps the raw byte entries unpacked from three packed .bin
 * archives. SetupPackInfoData must run first: it fills the three pack index lists, which
 * SetupSpriteData filters by name to pull bytes out of the matching .bin into spriteDataDic under
 * a root path key. The Load, LoadAsync and BinLoad entry points decode images into textures and
 * add sprites to spriteDic with a priority, skipping keys already present. The removal methods
 * destroy textures and drop keys, chosen by exact key, priority, name substring or everything.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using UnityEngine.UI;
using CaltaDex;


/// <summary>Resource manager</summary>
public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
{
	#region  Variable

	/// <summary>check number</summary>
	private int AddkeyNoLastDirectoryIndex = 100;

	/// <summary>dictionary</summary>
	private Dictionary<string, SpriteParam>     spriteDic        = new Dictionary<string, SpriteParam>();
	/// <summary>
	/// Raw file bytes per root path, appended to by both SetupSpriteData overloads and emptied by
	/// DestroyTexture2D and DestroyGidTexture2D.
	/// </summary>
	public Dictionary<string, SpriteData[]>     spriteDataDic    = new Dictionary<string, SpriteData[]>();	    //  sprite data
	public List<PackInfo> uigisPackInfoList = new List<PackInfo>();                         //  uigis file master
	public List<PackInfo> gisPackInfoList   = new List<PackInfo>();                         //  gis file master
    public List<PackInfo> gameUiPackInfoList = new List<PackInfo>();                         //  gameuis file master

	/// <summary>sprite struct</summary>
	public class SpriteParam
	{
		/// <summary>
		/// Holds one cached sprite together with the key it was stored under, so removal can find
		/// the dictionary entry again.
		/// </summary>
		public SpriteParam( string _addKey, Sprite _sprite, int _priority, string _lastDirectory )
		{
			this.addKey	= _addKey;
			this.sprite	= _sprite;
			this.priority	= _priority;
			this.lastDirectory = _lastDirectory;
		}

		public string lastDirectory{ get; private set; }
		public string addKey		{ get; private set; }
		public int    priority		{ get; private set; }
		public Sprite sprite		{ get; private set; }

		/// <summary>slide handling</summary>
		public void SetPriority( int _priority )
		{
			this.priority = _priority;
		}

		/// <summary>
		/// Destroys the texture before the sprite; sprites cut from one atlas share a single
		/// texture, so the others from that atlas lose it as well.
		/// </summary>
		public void ClearSprite()
		{
			if( sprite != null )
			{
				GameObject.DestroyImmediate( sprite.texture );
				GameObject.DestroyImmediate( sprite );
			}
		}
	}

	/// <summary>sprite atlas struct</summary>
	public struct SpriteAtlas
	{
		/// <summary>
		/// x and y are read from atlas XML and measured from the top edge; the loaders flip y
		/// before building a Rect.
		/// </summary>
		public string name;
		public float x;
		public float y;
		public float width;
		public float height;
	}

	/// <summary>done flag</summary>
	public bool isDone{ get; set; }
	/// <summary>all remove flag</summary>
	public bool isAllRemove{ get; private set; }

	#endregion

	#region  	MonoBehaviour method

	/// <summary> Init</summary>
	public void Init()
	{
		// Keeps this object and its sprite cache alive across scene loads.
		DontDestroyOnLoad( this.gameObject );
	}

	#endregion

	#region  	Setup method

	/// <summary>setup(head information)</summary>
	public void SetupPackInfoData(){
		
		//设置文件路径
		string pathgis = Application.streamingAssetsPath + "/gis.idx";
		string pathuigis = Application.streamingAssetsPath + "/uigis.idx";
		string pathgameui = Application.streamingAssetsPath + "/gameui.idx";
		//加密类
		DataEncrypt encrypt = new DataEncrypt();
		// Each index is read only if its file exists; otherwise that list keeps its current
		// contents, empty on first use.
		if (File.Exists(pathgis)) {
			//开始解密
			encrypt.DecryptPackInfo (pathgis, out this.gisPackInfoList);
		} 
		if (File.Exists(pathuigis)) {
			//开始解密
			encrypt.DecryptPackInfo (pathuigis, out this.uigisPackInfoList);
		} 
        if (File.Exists(pathgameui))
        {
            //开始解密
            encrypt.DecryptPackInfo(pathgameui, out this.gameUiPackInfoList); 
        }
	}

    /// <summary>uigis.binの存在チェック</summary>
    public bool CheckUigisSpriteBinFile () {
		
		//设置文件路径
		string path = Application.streamingAssetsPath + "/uigis.bin";
		return File.Exists(path);
	}

    /// <summary>cg.binの存在チェック</summary>
    public bool CheckGisSpriteBinFile () {
		
		//设置文件路径
		string path = Application.streamingAssetsPath + "/gis.bin";
		return File.Exists(path);
	}

    /// <summary>game_uiの存在チェック</summary>
    public bool CheckGameUigisSpriteBinFile () {
		
        //设置文件路径
        string path = Application.streamingAssetsPath + "/gameui.bin";
        return File.Exists(path);
	}

    /// <summary>setup(sprite data)</summary>
    ///  <param name="rootPath">gis、uigis、gameui</param>
    public void SetupSpriteData(string binName, string rootPath, string removeFileName = "", List<string> removeFileNameList = null)
    {
        // The .bin file name selects which pack list is searched, and all three lists must already
        // be filled by SetupPackInfoData.
        string path = Application.streamingAssetsPath + "/" + binName; //ファイルパスの設定
        if (File.Exists(path))
        {
            List<PackInfo> packInfoList = new List<PackInfo>();                     //データ格納用パックリストInfo
            List<byte[]> byteData = new List<byte[]>();                             //データ格納用バイトリスト
            //パックリストを格納
            if (binName.Contains("uigis"))
            {
                // "uigis" is tested first and anything not matching "uigis" or "gameui" falls to
                // the gis list; e.g. "gis.bin" uses gisPackInfoList. Matching on rootPath is a
                // substring test.
                packInfoList = uigisPackInfoList.FindAll(x => x.fileName.Contains(rootPath));
            }
            else if (binName.Contains("gameui"))
            {
                packInfoList = gameUiPackInfoList.FindAll(x => x.fileName.Contains(rootPath));
            }
            else
            {
                packInfoList = gisPackInfoList.FindAll(x => x.fileName.Contains(rootPath));
            }

            // The default "" skips this filter; passing null instead would reach Contains(null),
            // which throws.
            if (removeFileName != string.Empty)
            {
                packInfoList = packInfoList.FindAll(x => x.fileName.Contains(removeFileName) == false);
            }

            if (removeFileNameList != null)
            {
                // Each listed name drops every pack entry whose file name contains it.
                foreach (string file in removeFileNameList)
                {
                    packInfoList = packInfoList.FindAll(x => x.fileName.Contains(file) == false);
                }
            }

            DataEncrypt encrypt = new DataEncrypt();
            // The loop below pairs byteData[i] with packInfoList[i], so it depends on one byte
            // array per pack entry in the same order.
            encrypt.ReadBinByteDesignation(path, packInfoList, out byteData);

            List<SpriteData> workAddList = new List<SpriteData>();
            for( int i = 0; i < packInfoList.Count; i++ )
            {
                SpriteData add = new SpriteData( packInfoList[i].fileName, byteData[i] );
                workAddList.Add( add );
            }

            // A new root path stores the batch as-is, without checking other keys for duplicates.
            if( !spriteDataDic.ContainsKey( rootPath ) )
            {
                spriteDataDic.Add( rootPath, workAddList.ToArray() );
            }
            else
            {
                SpriteData[] workSpriteDataArray = spriteDataDic[ rootPath ];
                // Array.Resize copies into a longer array whose new slots start as null.
                System.Array.Resize( ref workSpriteDataArray, ( workSpriteDataArray.Length + workAddList.Count ) );

                // Starts at the old length, the first of the new slots.
                int resizeNum = spriteDataDic[ rootPath ].Length;

                foreach( var addList in workAddList )
                {
                    // Searches every root path's array, so a file name already stored anywhere is
                    // skipped; the check does not see earlier items of this same batch.
                    var sameFile = spriteDataDic.ToList().FindAll( x => x.Value.ToList().Find( y => y.fileName == addList.fileName ) != null );
                    if( sameFile.Count == 0 )
                    {
                        workSpriteDataArray[ resizeNum ] = addList;
                    }
                    // Advances even when skipped, so each item keeps its own slot and skipped
                    // slots stay null.
                    resizeNum ++;
                }

                // Removes the null slots left by skipped files; e.g. 3 stored, 2 added, 1
                // duplicate: length 5 becomes 4.
                var nullSpliteData = workSpriteDataArray.ToList();
                nullSpliteData.RemoveAll( x => x == null );
                workSpriteDataArray = nullSpliteData.ToArray();

                spriteDataDic[ rootPath ] = workSpriteDataArray;
            }


            // packInfoList came from FindAll, a new list, so clearing it leaves the master pack
            // lists intact.
            byteData.Clear(); byteData = null;
            packInfoList.Clear(); packInfoList = null;
        }
    }

    /// <summary>setup(sprite data)</summary>
    ///  <param name="rootPath">gis、uigis、gameui</param>
    public void SetupSpriteData(string binName, string rootPath, string fileName)
    {
        string path = Application.streamingAssetsPath + "/" + binName; //ファイルパスの設定
        if (File.Exists(path))
        {
            PackInfo packInfo = null;
            byte[] byteData = null;

            //パックリストを格納
            if (binName.Contains("uigis"))
            {
                // Find returns the first entry whose file name contains fileName, so a short name
                // can match a longer file.
                packInfo = uigisPackInfoList.Find(x => x.fileName.Contains(fileName));
            }
            else if (binName.Contains("gameui"))
            {
                packInfo = gameUiPackInfoList.Find(x => x.fileName.Contains(fileName));
            }
            else
            {
                packInfo = gisPackInfoList.Find(x => x.fileName.Contains(fileName));
            }

            // With no match, the name is passed to DebugTelop and nothing is stored.
            if (packInfo == null)
            {
                DebugTelop.Instance.SetDebugTelop(fileName);
                return;
            }


            DataEncrypt encrypt = new DataEncrypt();
            encrypt.ReadBinByteDesignation(path, packInfo, out byteData);

            List<SpriteData> workAddList = new List<SpriteData>();
            SpriteData add = new SpriteData(packInfo.fileName, byteData);
            workAddList.Add(add);

            // Same merge as the list overload, applied to a single item.
            if (!spriteDataDic.ContainsKey(rootPath))
            {
                spriteDataDic.Add(rootPath, workAddList.ToArray());
            }
            else
            {
                SpriteData[] workSpriteDataArray = spriteDataDic[rootPath];
                System.Array.Resize(ref workSpriteDataArray, (workSpriteDataArray.Length + workAddList.Count));

                int resizeNum = spriteDataDic[rootPath].Length;

                foreach (var addList in workAddList)
                {
                    var sameFile = spriteDataDic.ToList().FindAll(x => x.Value.ToList().Find(y => y.fileName == addList.fileName) != null);
                    if (sameFile.Count == 0)
                    {
                        workSpriteDataArray[resizeNum] = addList;
                    }
                    resizeNum++;
                }

                var nullSpliteData = workSpriteDataArray.ToList();
                nullSpliteData.RemoveAll(x => x == null);
                workSpriteDataArray = nullSpliteData.ToArray();

                spriteDataDic[rootPath] = workSpriteDataArray;
            }
            
            byteData = null;
        }
    }

#endregion

	#region  	LoadAsset

	/// <summary>resources load</summary>
	//功能:接收伺服器傳入的路徑資料，讀取resource資料夾
	//规则: 前后不加"/"
	//@path=e.g:UITexture/Common/bg_windowMotif
	public T LoadResource<T>(string path) where T : UnityEngine.Object
	{
		// resource
		return Resources.Load(path) as T;
	}

	/// <summary>png to tex2d</summary>
	private Texture2D PngToTex2D( string path )
	{
		// Reads the whole file into memory before closing it.
		BinaryReader png = new BinaryReader( new FileStream( path, FileMode.Open, FileAccess.Read ) );

		byte[] buffer = png.ReadBytes( (int)png.BaseStream.Length );

		png.Close(); png = null;

		// The counter named width is the byte offset; the two loops read big-endian 4-byte
		// integers at offsets 16 and 20 into resolution and height, e.g. bytes 00 00 01 00 give
		// 256.
		int width = 16;
		int resolution = 0;
		int height = 0;

		for( int i = 0; i < 4; i++ )
		{
			resolution = resolution * 256 + buffer[width++];
		}
		for( int j = 0; j < 4; j++ )
		{
			height = height * 256 + buffer[width++];
		}

		Texture2D tex = new Texture2D( resolution, height, TextureFormat.RGBA32, false, false );
		// LoadImage replaces the texture's contents and size with the decoded image.
		tex.LoadImage( buffer );

		// makeNoLongerReadable is true, so the CPU copy of the pixels is released and the texture
		// cannot be read back afterwards.
		tex.Apply( false, true );
		return tex;
	}

	private Texture2D BinPngToTex2D( byte[] data )
	{
		// The 1x1 size is only a starting value; LoadImage resizes the texture to the decoded
		// image.
		Texture2D tex = new Texture2D( 1, 1, TextureFormat.RGBA32, false, false );
		tex.LoadImage( data );

		tex.Apply( false, true );
		return tex;
	}


	/// <summary>load</summary>
	public void Load(string pngFile, int priority = 0)
    {
		LoadSprite( pngFile, priority );
    }



	/// <summary>load</summary>
	public void Load(string[] pngFiles, string[] xmlFiles, int priority = 0)
    {
		//单图读档
		foreach( var TexturePath in pngFiles )
		{
			// Each path is loaded as a single whole-image sprite.
			LoadSprite( TexturePath, priority );
		}
    }

	/// <summary>load coroutine</summary>
	public IEnumerator LoadAsync(string[] pngFiles, string[] xmlFiles, int priority = 0)
    {
		//检查是否有图集
		bool isSpliteAtlas = false;
		string xmlFile = string.Empty;

		// Work is cut into slices of about 10 ms of real time, after which the coroutine yields a
		// frame.
		float goNextFrameTime = Time.realtimeSinceStartup + 0.01f;

		foreach (var png in pngFiles)
        {
			foreach (var xml in xmlFiles)
            {
				// The time check sits in the inner loop, so with an empty xmlFiles array the
				// coroutine never yields.
				if( Time.realtimeSinceStartup >= goNextFrameTime )
				{
					yield return null;
					goNextFrameTime = Time.realtimeSinceStartup + 0.01f;
				}

				// After a break this holds the matching XML; otherwise it holds the last one tried
				// and is ignored.
				xmlFile = xml;

				string pngfile = Path.GetFileNameWithoutExtension(png);
				string xmlfile = Path.GetFileNameWithoutExtension(xml);

				//判定是否为图集
				if(pngfile == xmlfile)
				{
					isSpliteAtlas = true;
					break;
				}

				isSpliteAtlas = false;
            }

			//图集读档
			if (isSpliteAtlas)
			{
                LoadSpriteAtlas(png, xmlFile, priority);
			}
			else
			{
                LoadSprite(png, priority);
			}
        }
    }

    /// <summary>bin load</summary>
    public void BinLoad(Dictionary<string, byte[]> pngFiles, Dictionary<string, string> xmlFiles, int priority = 0)
    {
        //检查是否有图集
        bool isSpliteAtlas = false;
        string xmlFile = string.Empty;
        string xmlKey = string.Empty;
        string pngKey = string.Empty;

        // Each image is paired with the first XML whose base name matches; unmatched images become
        // single sprites.
        foreach (var png in pngFiles)
        {
            pngKey = Path.GetFileNameWithoutExtension(png.Key);
            foreach (var xml in xmlFiles)
            {
                xmlKey = Path.GetFileNameWithoutExtension(xml.Key);

                //判定是否为图集
                if (pngKey == xmlKey)
                {
                    isSpliteAtlas = true;
                    LoadBinSpriteAtlas(png.Key, png.Value, xml.Key, xml.Value, priority);
                    break;
                }

                isSpliteAtlas = false;
            }

            if (!isSpliteAtlas)
            {
                LoadBinSprite(png.Key, png.Value, priority);
            }
        }
    }

    /// <summary>load</summary>
    private void LoadSprite(string pngFile, int priority)
    {
		// A missing file is skipped without error.
		FileInfo file = new FileInfo(pngFile);

		if( !file.Exists )
        {
			return;
        }

		string str = string.Empty;

		try
		{
			// The file is opened as text only to test that it has content; a zero-length file
			// makes Peek return -1 and loads nothing.
			using( StreamReader reader = new StreamReader( file.OpenRead(), System.Text.Encoding.UTF8 ) )
			{
				while ( reader.Peek() > -1 )
				{
					str = reader.ReadToEnd();

					string textureName	  = Path.GetFileNameWithoutExtension(pngFile);
					string lastDirectory  = Path.GetFileName(Path.GetDirectoryName(pngFile));
					string addtextureName = textureName;
					// Example: "data/ui/common/btn.png" with priority 0 gives the key
					// "common/btn". LoadSprite_Coroutine rebuilds the key and checks again.
					if( AddkeyNoLastDirectoryIndex != priority )
					{
						addtextureName =  lastDirectory + "/" + textureName;
					}
					else
					{
						addtextureName = pngFile.Replace( textureName, string.Empty );
					}

					if( !spriteDic.ContainsKey( addtextureName ) )
					{
						LoadSprite_Coroutine( pngFile, textureName, lastDirectory, priority );
					}
				}
			}
		}
		catch( System.Exception )
		{
			// Any exception, including one from decoding in LoadSprite_Coroutine, is swallowed and
			// no sprite is added.
			str = "Error";
		}

    }

	/// <summary>
	/// Runs synchronously; it decodes the file and stores the sprite in the same call.
	/// </summary>
	private void LoadSprite_Coroutine( string path, string name, string lastDirectory, int priority )
	{
		// With priority 100 the key is the full path without ".png" and with forward slashes, e.g.
		// "C:\a\b.png" gives "C:/a/b".
		string removeKey = path.Replace( ".png", string.Empty );
		removeKey   = removeKey.Replace( "\\", "/" );
		string addKey = removeKey;
		if( AddkeyNoLastDirectoryIndex != priority )
		{
			addKey = lastDirectory + "/" + name;
		}

		if( spriteDic.ContainsKey( addKey ) )
        {
            return;
        }

        //ファイルを読み込んで、テクスチャ・Sprite作成
        Texture2D tex2D = null;
		tex2D = PngToTex2D( path );

		//名前
		tex2D.name = name;

		// Whole-texture sprite with a centre pivot, 16 pixels per unit and a FullRect mesh.
		SpriteParam parma = new SpriteParam( addKey, Sprite.Create( tex2D, new Rect( 0.0f,0.0f, tex2D.width, tex2D.height ), new Vector2( 0.5f, 0.5f ), 16.0f, 0, SpriteMeshType.FullRect ), priority, lastDirectory );
		spriteDic.Add( addKey, parma );
		
		// Nothing in this class sets isDone back to false.
		isDone = true;
	
		tex2D = null;
	}

	public void LoadBinSprite( string pngFile, byte[] data, int priority )
	{
		string pngName = Path.GetFileNameWithoutExtension(pngFile);

		string lastDirectory	= Path.GetFileName(Path.GetDirectoryName(pngFile));

        string removeKey = pngName.Replace( ".png", string.Empty );
        removeKey = removeKey.Replace("\\", "/");

		string addKey = removeKey;

		// Example: "gis/bg/room.png" gives "bg/room" at priority 1 and "gis/bg/room" at priority
		// 100; the priority-100 key keeps the path's own separators.
		if( AddkeyNoLastDirectoryIndex != priority )
		{
			addKey = lastDirectory + "/" + pngName;
		}
		else
		{
			addKey = pngFile.Replace( ".png", string.Empty );
		}

		// If the key already exists the bytes are ignored and the existing sprite stays.
		if( !spriteDic.ContainsKey( addKey ) )
		{

			Texture2D tex2D = null;

			tex2D = BinPngToTex2D( data );

			//名前
			tex2D.name = pngFile;
			data = null;

			// Same sprite settings as the file-based loader, so sprites from both sources match in
			// size.
			Sprite sprite = Sprite.Create( tex2D, new Rect( 0.0f,0.0f, tex2D.width, tex2D.height ), new Vector2( 0.5f, 0.5f ), 16.0f, 0, SpriteMeshType.FullRect );
			sprite.name = pngFile;

			SpriteParam parma = new SpriteParam( addKey, sprite, priority, lastDirectory );
			spriteDic.Add( addKey, parma );
			
			isDone = true;

			tex2D = null;
			sprite = null;
		}
	}

	/// <summary>loadSpriteAtlas</summary>
	private void LoadSpriteAtlas(string pngFile, string xmlPath, int priority)
    {
		FileInfo file = new FileInfo(pngFile);

		if( !file.Exists )
        {
			return;
        }

		string str = string.Empty;

		try
		{
			using( StreamReader reader = new StreamReader( file.OpenRead(), System.Text.Encoding.UTF8 ) )
			{
				while ( reader.Peek() > -1 )
				{
					str = reader.ReadToEnd();

					string textureName	 = Path.GetFileNameWithoutExtension(pngFile);
					string lastDirectory = Path.GetFileName(Path.GetDirectoryName(pngFile));
					// If a sprite keyed by the atlas file's own name exists, the whole atlas is
					// skipped.
					string addItem		 = lastDirectory + "/" + textureName;

					if( spriteDic.ContainsKey( addItem ) )
					{
						return;
					}

                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // With no resolver, external DTDs and entities are not fetched while loading.
                    doc.XmlResolver = null;
                    doc.Load(xmlPath);

                    // Each SubTexture element needs name, x, y, width and height attributes; a
                    // missing one throws, the catch below ends the load, and none of that atlas's
                    // sprites are added.
                    System.Xml.XmlNodeList nodes = doc.GetElementsByTagName("SubTexture");

					// The struct is reused across iterations; Add stores a copy, so later changes
					// don't alter earlier entries.
					SpriteAtlas spriteAtlas = new SpriteAtlas();
					List<SpriteAtlas> spriteAtlasList = new List<SpriteAtlas>();

					foreach( System.Xml.XmlNode item in nodes )
					{
						spriteAtlas.name   = item.Attributes["name"].Value.Replace(".png", string.Empty);
						// Sub-sprites already cached are left out, so a reload only creates the
						// missing ones.
						if( spriteDic.ContainsKey( lastDirectory + "/" + spriteAtlas.name ) )
						{
							continue;
						}
						// Values are parsed with the invariant culture, so layout files with '.'
						// decimals read the same under every culture.
						spriteAtlas.x      = float.Parse( item.Attributes["x"].Value, CultureInfo.InvariantCulture );
						spriteAtlas.y      = float.Parse( item.Attributes["y"].Value, CultureInfo.InvariantCulture );
						spriteAtlas.width  = float.Parse( item.Attributes["width"].Value, CultureInfo.InvariantCulture );
						spriteAtlas.height = float.Parse( item.Attributes["height"].Value, CultureInfo.InvariantCulture );
						spriteAtlasList.Add( spriteAtlas );
					}

					if( spriteAtlasList.Count > 0 )
					{
						LoadSpriteAtlas_Coroutine( pngFile, spriteAtlasList, lastDirectory, priority );
					}
				}
			}
		}
		catch( System.Exception )
		{
			str = "Error";
		}

    }

	private void LoadSpriteAtlas_Coroutine( string texturePath, List<SpriteAtlas> data, string lastDirectory, int priority )
	{
		// Returns quietly when the image path does not exist.
		if( !File.Exists( texturePath ) )
        {
            //音声のパスがなぜか入っていたので判定
            return;
        }

		//画像形式変換
		Texture2D tex2D = null;

		tex2D = PngToTex2D( texturePath );

		for(int i = 0; i < data.Count; i++)
		{
			string addKey = lastDirectory + "/" + data[i].name;

			if( spriteDic.ContainsKey( addKey ) )
			{
				continue;
			}

			// Turns the top-measured y into Unity's bottom-origin rect, e.g. texture height 512, y
			// 100, height 50 gives 362.
			float offset = tex2D.height - data[i].y - data[i].height;
			// This overload uses Unity's default pixels per unit and mesh type, unlike whole-image
			// sprites, which use 16 per unit.
			Sprite sp = Sprite.Create( tex2D, new Rect( data[i].x, offset, data[i].width, data[i].height ), new Vector2( 0.5f , 0.5f  ) );

			//名前
			sp.name = data[i].name;
			SpriteParam spriteParma = new SpriteParam( addKey, sp, priority, lastDirectory );
			spriteDic.Add( addKey, spriteParma );
		}

		// Clears the list passed in by LoadSpriteAtlas.
		data.Clear(); data = null;
		tex2D = null;
	}

    /// <summary>bin loadSpriteAtlas</summary>
    private void LoadBinSpriteAtlas(string pngFile, byte[] pngData, string xmlFile, string xmlData, int priority)
    {
        string textureName = Path.GetFileNameWithoutExtension(pngFile);
        string lastDirectory = Path.GetFileName(Path.GetDirectoryName(pngFile));


        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        // Parses the XML from the string already in memory instead of reading a file.
        doc.LoadXml(xmlData);
        xmlData = null;

        System.Xml.XmlNodeList nodes = doc.GetElementsByTagName("SubTexture");
        doc = null;

        SpriteAtlas spriteAtlas = new SpriteAtlas();
        List<SpriteAtlas> spriteAtlasList = new List<SpriteAtlas>();

        foreach (System.Xml.XmlNode item in nodes)
        {
            // Sub-sprites already in the cache are filtered out here, because the overload below
            // adds without checking.
            spriteAtlas.name = item.Attributes["name"].Value.Replace(".png", string.Empty);

            string addKey = lastDirectory + "/" + spriteAtlas.name;
            if (spriteDic.ContainsKey(addKey))
            {
                continue;
            }

            spriteAtlas.x = float.Parse(item.Attributes["x"].Value, CultureInfo.InvariantCulture);
            spriteAtlas.y = float.Parse(item.Attributes["y"].Value, CultureInfo.InvariantCulture);
            spriteAtlas.width = float.Parse(item.Attributes["width"].Value, CultureInfo.InvariantCulture);
            spriteAtlas.height = float.Parse(item.Attributes["height"].Value, CultureInfo.InvariantCulture);
            spriteAtlasList.Add(spriteAtlas);
        }

        if (spriteAtlasList.Count > 0)
        {
            LoadBinSpriteAtlas(pngFile, spriteAtlasList, pngData, priority);
        }
    }

	/// <summary>
	/// Adds without a ContainsKey check, so two SubTexture entries with the same name in one XML
	/// make Dictionary.Add throw.
	/// </summary>
	private void LoadBinSpriteAtlas(string pngFile, List<SpriteAtlas> spriteData, byte[] data, int priority)
	{
		Texture2D tex2D = BinPngToTex2D( data );

		//名前
		tex2D.name = pngFile;
		data = null;

		string lastDirectory	= Path.GetFileName(Path.GetDirectoryName(pngFile));


		for(int i = 0; i < spriteData.Count; i++)
		{
			string addKey = lastDirectory + "/" + spriteData[i].name;

			// Same top-to-bottom y conversion as LoadSpriteAtlas_Coroutine.
			float offset = tex2D.height - spriteData[i].y - spriteData[i].height;
			Sprite sp = Sprite.Create( tex2D, new Rect( spriteData[i].x, offset, spriteData[i].width, spriteData[i].height ), new Vector2( 0.5f, 0.5f ) );

			//名前
			sp.name = spriteData[i].name;

			SpriteParam spriteParma = new SpriteParam( addKey, sp, priority, lastDirectory );
			spriteDic.Add( addKey, spriteParma );
		}

		tex2D = null;
	}

	#endregion

	#region  Collection

	/// <summary> memory open</summary>
	public void DestroyTexture2D()
	{
		// Works on a snapshot so entries can be removed from spriteDic during the loop.
		List<KeyValuePair<string, SpriteParam>> load_piece = spriteDic.ToList();

		for( int i = 0; i < load_piece.Count; i++ )
		{
			// ClearSprite uses DestroyImmediate, so textures are freed at once rather than at the
			// end of the frame.
			load_piece[i].Value.ClearSprite();
			spriteDic.Remove( load_piece[ i ].Key );
		}
			
		load_piece.Clear();

		// Raw byte entries hold no Unity objects, so they are only dropped.
		List<KeyValuePair<string, SpriteData[]>> load_piece2 = spriteDataDic.ToList();

		for( int i = 0; i < load_piece2.Count; i++ )
		{
			spriteDataDic.Remove( load_piece2[ i ].Key );
		}
			
		load_piece2.Clear();
			
		// Forces a collection so the released byte arrays and lists are reclaimed now.
		System.GC.Collect();
	}

	/// <summary> 指定gis(CG)memory open</summary>
	public void DestroyGidTexture2D(string cgName )
	{
		// Removes entries whose key contains "gis" but not cgName; e.g. with cgName "cg05",
		// "gis/bg01" goes and "gis/cg05" stays. The substring test also matches keys containing
		// "uigis".
		List<KeyValuePair<string, SpriteParam>> load_piece = spriteDic.ToList().FindAll( x => x.Key.Contains( "gis" ) );
		load_piece = load_piece.FindAll( x => x.Key.Contains( cgName ) == false );

		for( int i = 0; i < load_piece.Count; i++ )
		{
			load_piece[i].Value.ClearSprite();
			spriteDic.Remove( load_piece[ i ].Key );
		}
			
		load_piece.Clear();

		List<KeyValuePair<string, SpriteData[]>> load_piece2 = spriteDataDic.ToList().FindAll( x => x.Key.Contains( "gis" ) );
		load_piece2 = load_piece2.FindAll( x => x.Key.Contains( cgName ) == false );

		for( int i = 0; i < load_piece2.Count; i++ )
		{
			spriteDataDic.Remove( load_piece2[ i ].Key );
		}
			
		load_piece2.Clear();
			
		System.GC.Collect();
	}

    public UnityEngine.Sprite ByteArrayToSprite(byte[] b, int width = 0, int height = 0)
    {
        // Starts empty; LoadImage sizes it to the decoded image.
        Texture2D tex2D = new Texture2D(0, 0, TextureFormat.ARGB32, false, false);
        tex2D.LoadImage(b);

        var resipCreateWidth = width;
        var resipCreateHeight = height;

        // Zero means the full image; a nonzero size crops from the bottom-left corner.
        if( width == 0 )
        {
            resipCreateWidth = tex2D.width;
        }

        if( height == 0 )
        {
            resipCreateHeight = tex2D.height;
        }

        // The sprite is not stored in spriteDic, so the caller owns it and its texture.
        Sprite sp = Sprite.Create(tex2D, new Rect(0, 0, resipCreateWidth, resipCreateHeight), new Vector2(0.5f, 0.5f));
        tex2D = null;
        return sp;
    }

	private void DestroyTexture2D(Sprite sp, string key )
	{
		// Uses Destroy, which takes effect at the end of the frame, unlike ClearSprite.
		if( sp != null )
		{
			GameObject.Destroy( sp.texture );
			GameObject.Destroy( sp );
		}

		//删除键值
		spriteDic.Remove( key );
		sp = null;
	}

	private void DestroyTexture2D(SpriteParam sp )
	{
		//将稀疏删除
		sp.ClearSprite();

		//删除键值
		spriteDic.Remove( sp.addKey );
	}

	/// <summary>获取sprite</summary>
	public Sprite GetSprite(string name)
	{
		// Exact key match; a missing key gives null instead of throwing.
		if( !spriteDic.ContainsKey( name ) )
		{
			return null;
		}

		return spriteDic[name].sprite;
	}

	/// <summary>获取dictionary list</summary>
	public Dictionary<string, SpriteParam> GetSpriteList()
	{
		// Returns the live dictionary, so changes made by callers alter the cache itself.
		return spriteDic;
	}

	/// <summary>check</summary>
	public bool FindSprite( string findName )
	{
		// Substring match on keys, e.g. "btn" finds "common/btn_ok".
		var list = spriteDic.ToList().FindAll( x => x.Key.Contains( findName ) );

		if( list.Count != 0 )
		{
			return true;
		}
		return false;
	}

	/// <summary>setpriority</summary>
	private int SetSpritePriority( string lastDirectory )
	{
		// Either branch sets 0 or 1, neither equals -1, so the later check makes the result 2;
		// e.g. "common" gives 0, then 2.
		int priority = -1;

		if( lastDirectory == "common" )
		{
			priority = 0;
		}
		else 
		{
			priority = 1;
		}

		if( priority != -1 )
		{
			priority = 2;
		}

		return priority;
	}

	/// <summary>all remove</summary>
	public void AllSpriteRemove()
	{
		// DestroyTexture2D has already emptied both dictionaries; isAllRemove is not reset
		// anywhere in this class.
		DestroyTexture2D();
		spriteDic.Clear();
		isAllRemove = true;
	}

	/// <summary>specified remove</summary>
	public void SpecifiedSpriteRemove( string removeSpriteKey )
	{
		// The indexer throws KeyNotFoundException when the key is absent.
		DestroyTexture2D( spriteDic[ removeSpriteKey ] );
		System.GC.Collect();
	}

	/// <summary>specified remove</summary>
	public void SpecifiedSpriteRemove( List<string> removeSpriteKeyList )
	{
		foreach( string key in removeSpriteKeyList )
		{
			// Each key must exist; the first missing one throws and stops the loop, leaving later
			// keys in place.
			DestroyTexture2D( spriteDic[ key ].sprite, key );
		}
		System.GC.Collect();
	}

	/// <summary>check</summary>
	private bool CheckStandFaceSprite( string sprite )
	{
		if( !sprite.Contains( "/gis/stand/" ) && !sprite.Contains( "/gis/face/" )  ){
			return false;
		}

		return true;
	}

	/// <summary>发送priority以外的sprite</summary>
	public void SpriteRemoveOtherThan( int _priority )
	{
		// Removes every entry whose priority equals _priority, using the deferred Destroy
		// overload.
		List< KeyValuePair< string, SpriteParam > > list = spriteDic.Where( p => p.Value.priority == _priority )
															.ToList();

		foreach( var load_piece in list )
		{
			DestroyTexture2D( spriteDic[ load_piece.Value.addKey ].sprite , load_piece.Value.addKey );
		}
		list.Clear();
		list = null;

		System.GC.Collect();
	}

	/// <summary>超过priority的发送sprite</summary>
	public void SpriteRemoveMoreThan( int _priority )
	{
		// Removes entries at or above _priority; e.g. 1 removes priorities 1 and 2 and keeps 0.
		List< KeyValuePair< string, SpriteParam > > list = spriteDic.Where( p => p.Value.priority >= _priority )
															.ToList();

		foreach( var load_piece in list )
		{
			DestroyTexture2D( spriteDic[ load_piece.Value.addKey ] );
		}
		list.Clear();
		list = null;

		System.GC.Collect();
	}

	/// <summary>sendpriority?表示第三directory下sprite</summary>
	public void SpriteRemoveSetPriority( int _priority )
	{
		// Removes entries with exactly this priority, except those whose key contains
		// "/gis/stand/" or "/gis/face/".
		List< KeyValuePair< string, SpriteParam > > list_one = spriteDic.Where( p => p.Value.priority == _priority )
																	.ToList();

		//脚立check
		List< KeyValuePair< string, SpriteParam > > list = list_one.FindAll( x => CheckStandFaceSprite( x.Key ) == false );

		foreach( var load_piece in list )
		{
			DestroyTexture2D( spriteDic[ load_piece.Value.addKey ] );
		}
		list.Clear();
		list = null;
		list_one = null;

		System.GC.Collect();
	}

	public void SetPriority( string key, int priority )
	{
		// An unknown key is ignored.
		if( spriteDic.ContainsKey( key ) )
		{
			spriteDic[ key ].SetPriority( priority );
		}
	}

	/// <summary>check</summary>
	public bool IsLoad( string key )
	{
		// Exact key test, unlike FindSprite's substring search.
		return spriteDic.ContainsKey( key );
	}

	#endregion

}
