/*
 * Reads game tuning tables out of one binary resource into typed in-memory arrays, which callers
 * reach through one lazily created shared instance. That instance owns one file object per table
 * group, and each file object owns sheet objects, each built with an absolute byte offset into the
 * same resource. LoadAllData walks the files in a fixed order, and each file loads its own sheets.
 * Every sheet fetches the resource, seeks to its offset, reads a two-Int32 header and then reads a
 * fixed sequence of little-endian fields for each record. UnLoad clears strings, drops arrays,
 * zeroes the counters and then forces a collection. SetPathLoad has to run before loading, because
 * every sheet resolves its path through the shared instance.
 */
using UnityEngine;
using System.IO;
using System;

/// <summary>
/// Root holder for all table groups; the static Instance property gives the shared copy whose path
/// prefix every sheet consults while loading.
/// </summary>
public class GameDesign
{
    //variable
    public FileText _FileText;
	/// <summary>
	/// Each file field is created by the constructor but stays empty until LoadAllData runs;
	/// callers read rows through chains such as
	/// _FileDesign._SheetConstant._propertyDetail[0].revive_coin.
	/// </summary>
	public FileDesign _FileDesign;
	public FileSkyDance_Challenges _FileSkyDance_Challenges;
	public FileSkyDance_DailyQuest _FileSkyDance_DailyQuest;
	public FileSkyDance_BonusBox _FileSkyDance_BonusBox;
	public FileSkyDance_Relic _FileSkyDance_Relic;
	public FileSkyDance_DailyReward _FileSkyDance_DailyReward;
	public FileSkyDance_WeeklySaleOff _FileSkyDance_WeeklySaleOff;
	public FileSkyDance_FreeGift _FileSkyDance_FreeGift;
	public FileSkyDance_Pets _FileSkyDance_Pets;
	public FileSkyDance_Shop _FileSkyDance_Shop;
	public FileSkyDance_Overall _FileSkyDance_Overall;
	public FileSkyDance_Character _FileSkyDance_Character;
	public FileSkyDance_WeeklyTreasureHunt _FileSkyDance_WeeklyTreasureHunt;
	public FileSkyDance_Track _FileSkyDance_Track;
	public FileSkyDance_About _FileSkyDance_About;
	public FileSkyDance_SpecialOffer _FileSkyDance_SpecialOffer;
	public FileSkyDance_Friends _FileSkyDance_Friends;
	public FileSkyDance_30DayReward _FileSkyDance_30DayReward;
	public FileSkyDance_VIPAccess _FileSkyDance_VIPAccess;
	public FileSkyDance_World _FileSkyDance_World;
	public FileSkyDance_ChestInGame _FileSkyDance_ChestInGame;
	public FilePromotion _FilePromotion;
	public FileDieMessage _FileDieMessage;
    /// <summary>
    /// Prefix placed directly in front of the resource name with no separator added, so it must
    /// carry its own trailing slash when it names a folder.
    /// </summary>
    private string _pathLoad;
    /// <summary>
    /// Lazily created shared instance; volatile so a thread reading it after another thread's
    /// creation sees the fully assigned reference.
    /// </summary>
    private static volatile GameDesign _this;
    /// <summary>
    /// Lock object guarding the null check and creation in the Instance getter, so two threads
    /// racing on first access cannot build two instances.
    /// </summary>
    private static object syncRoot = new object();

    //function
    public GameDesign()
    {
        // Starts with an empty prefix, so an instance that is never configured looks up the
        // resource as plain GameDesign at the Resources root.
        SetPathLoad(string.Empty);
        // Building the file objects only creates sheet objects with their offsets; no bytes are
        // read until LoadAllData or a file's Load is called.
        _FileText = new FileText();
        _FileDesign = new FileDesign();
        _FileSkyDance_Challenges = new FileSkyDance_Challenges();
        _FileSkyDance_DailyQuest = new FileSkyDance_DailyQuest();
        _FileSkyDance_BonusBox = new FileSkyDance_BonusBox();
        _FileSkyDance_Relic = new FileSkyDance_Relic();
        _FileSkyDance_DailyReward = new FileSkyDance_DailyReward();
        _FileSkyDance_WeeklySaleOff = new FileSkyDance_WeeklySaleOff();
        _FileSkyDance_FreeGift = new FileSkyDance_FreeGift();
        _FileSkyDance_Pets = new FileSkyDance_Pets();
        _FileSkyDance_Shop = new FileSkyDance_Shop();
        _FileSkyDance_Overall = new FileSkyDance_Overall();
        _FileSkyDance_Character = new FileSkyDance_Character();
        _FileSkyDance_WeeklyTreasureHunt = new FileSkyDance_WeeklyTreasureHunt();
        _FileSkyDance_Track = new FileSkyDance_Track();
        _FileSkyDance_About = new FileSkyDance_About();
        _FileSkyDance_SpecialOffer = new FileSkyDance_SpecialOffer();
        _FileSkyDance_Friends = new FileSkyDance_Friends();
        _FileSkyDance_30DayReward = new FileSkyDance_30DayReward();
        _FileSkyDance_VIPAccess = new FileSkyDance_VIPAccess();
        _FileSkyDance_World = new FileSkyDance_World();
        _FileSkyDance_ChestInGame = new FileSkyDance_ChestInGame();
        _FilePromotion = new FilePromotion();
        _FileDieMessage = new FileDieMessage();
    }

    /// <summary>
    /// Stores the prefix used by GetPathLoad; it has to be called on the shared Instance before
    /// loading, because sheets resolve the path through Instance and not through whichever object
    /// owns them.
    /// </summary>
    public void SetPathLoad(string path)
    {
        _pathLoad = path;
    }

    /// <summary>
    /// Loads every table group in turn; the order carries no data dependency because each sheet
    /// opens its own reader and seeks to an absolute offset, but an exception in one file stops the
    /// files listed after it from loading.
    /// </summary>
    public void LoadAllData()
    {
        // Text sheets load first; their offsets start at 0, so the first header read by the whole
        // loader sits at the very start of the resource.
        _FileText.Load();
        _FileDesign.Load();
        _FileSkyDance_Challenges.Load();
        _FileSkyDance_DailyQuest.Load();
        _FileSkyDance_BonusBox.Load();
        _FileSkyDance_Relic.Load();
        _FileSkyDance_DailyReward.Load();
        _FileSkyDance_WeeklySaleOff.Load();
        _FileSkyDance_FreeGift.Load();
        _FileSkyDance_Pets.Load();
        _FileSkyDance_Shop.Load();
        _FileSkyDance_Overall.Load();
        _FileSkyDance_Character.Load();
        _FileSkyDance_WeeklyTreasureHunt.Load();
        _FileSkyDance_Track.Load();
        _FileSkyDance_About.Load();
        _FileSkyDance_SpecialOffer.Load();
        _FileSkyDance_Friends.Load();
        _FileSkyDance_30DayReward.Load();
        _FileSkyDance_VIPAccess.Load();
        _FileSkyDance_World.Load();
        _FileSkyDance_ChestInGame.Load();
        _FilePromotion.Load();
        _FileDieMessage.Load();
    }
	
	/// <summary>
	/// Builds the Resources path by plain concatenation: a prefix of "Data/" gives
	/// "Data/GameDesign", while "Data" with no slash gives "DataGameDesign", which names a
	/// different asset.
	/// </summary>
	public string GetPathLoad()
	{
		return _pathLoad + "GameDesign";
	}

    /// <summary>
    /// Lazily creates the shared instance on first read and hands back the same object afterwards;
    /// sheets call this getter during every Load.
    /// </summary>
    public static GameDesign Instance
    {
        get
        {
            // The lock is taken on every read, not only the first, so each access pays for a
            // monitor enter even after the instance exists.
            lock (syncRoot)
            {
                // Runs only on the first access, or again only if _this were ever set back to
                // null, which no shown code does.
                if (_this == null)
                {
                    _this = new GameDesign();
                }
            }
            return _this;
        }
        // The setter body is empty, so assigning to Instance has no effect and the lazily created
        // object stays in place.
        set
        {
        }
    }

    /// <summary>
    /// Base for a table group; the group overrides Load to load each sheet it owns and UnLoad to
    /// release them before calling this base.
    /// </summary>
    public class ClassFile
    {
        public ClassFile()
        {
        }

        /// <summary>
        /// Does nothing itself; overrides call it first only to keep the base-call pattern, and all
        /// the reading happens in the sheets.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Forces a full collection; the group overrides call it last, after their sheets have
        /// dropped every array and string, so the freed records are reclaimable when it runs.
        /// </summary>
        public virtual void UnLoad()
        {
            GC.Collect();
        }
    };

    /// <summary>
    /// Base for one table block inside the shared resource: it holds the block's start offset, the
    /// reader left open for the subclass, and the two header counts.
    /// </summary>
    public class ClassSheet
    {
        /// <summary>
        /// Absolute byte position of the block's header in the resource, fixed by the owning
        /// group's constructor.
        /// </summary>
        protected int beginByte;
        /// <summary>
        /// Reader set by Load and consumed by the subclass loop right after; each sheet gets its
        /// own reader, so sheets never share a stream position.
        /// </summary>
        protected BinaryReader reader;
        /// <summary>
        /// First header Int32, stored as read; the record loops read a hard-coded field list rather
        /// than looping over this count.
        /// </summary>
        public int totalAtribute;
        /// <summary>
        /// Second header Int32 and the record count; zero doubles as the marker that the block
        /// still has to be read.
        /// </summary>
        public int totalData;

        /// <summary>
        /// Starts both counts at zero, so the first Load always goes through the header read.
        /// </summary>
        public ClassSheet(int beginByte)
        {
            this.beginByte = beginByte;
            totalAtribute = 0;
            totalData = 0;
        }

        /// <summary>
        /// Fetches the resource, positions a reader at beginByte and reads the 8-byte header,
        /// leaving the reader at the first record for the subclass loop.
        /// </summary>
        public virtual void Load()
        {
            // Skips the fetch when records are already counted; UnLoad has to run between two
            // Loads of one sheet so the counts are zero again and a fresh reader is made.
            if (totalData == 0)
            {
                // If no asset exists at the computed path, Resources.Load returns null and the
                // .bytes access that follows throws NullReferenceException.
                var infile = Resources.Load<TextAsset>(Instance.GetPathLoad());
                // Wraps the asset's bytes in a memory stream, so every later read works on memory
                // and not on a file.
                var reader2 = new MemoryStream(infile.bytes);

                //set template
                reader = new BinaryReader(reader2);
                // Positions at the block start; for example a beginByte of 97 reads totalAtribute
                // from bytes 97 to 100, totalData from 101 to 104, and the first record begins at
                // 105.
                reader.BaseStream.Seek(beginByte, SeekOrigin.Begin);
                // BinaryReader reads little-endian, so the header bytes 02 00 00 00 give 2.
                totalAtribute = reader.ReadInt32();
                // A negative or zero count makes the subclass skip the record loop, so no array is
                // built in that case.
                totalData = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Resetting both counts re-arms the header read for the next Load; subclasses clear their
        /// own arrays first and call this last.
        /// </summary>
        public virtual void UnLoad()
        {
            totalAtribute = 0;
            totalData = 0;
        }
    };

    /// <summary>
    /// Empty common base for the per-sheet record classes; it adds no fields, so each record class
    /// declares exactly the columns its loop reads.
    /// </summary>
    public class ClassProperty
    {
        public ClassProperty()
        {
        }
    }

    /// <summary>
    /// Groups four message sheets whose records each hold an ID string and a Text string, read from
    /// the same resource at offsets 0, 97, 226 and 275.
    /// </summary>
    public class FileText : ClassFile
    {
		public SheetDie_HighJump _SheetDie_HighJump;
		public SheetDie_MissPlatform _SheetDie_MissPlatform;
		public SheetDie_HitWall _SheetDie_HitWall;
		public SheetDie_RunToRock _SheetDie_RunToRock;
		
		/// <summary>
		/// The offsets have to match where each block sits in the asset; shifting one by even a
		/// byte makes the header read land inside other data and produce an invalid count.
		/// </summary>
		public FileText()
		{
			_SheetDie_HighJump = new SheetDie_HighJump(0);
			_SheetDie_MissPlatform = new SheetDie_MissPlatform(97);
			_SheetDie_HitWall = new SheetDie_HitWall(226);
			_SheetDie_RunToRock = new SheetDie_RunToRock(275);
		}

	    /// <summary>
	    /// Loads the four sheets independently; each one seeks to its own offset, so reordering
	    /// these calls does not change what gets read.
	    /// </summary>
	    public override void Load()
	    {
	        base.Load();
		    _SheetDie_HighJump.Load();
		    _SheetDie_MissPlatform.Load();
		    _SheetDie_HitWall.Load();
		    _SheetDie_RunToRock.Load();
	    }

		/// <summary>
		/// Sheets are released before base.UnLoad so that the collection it forces runs after all
		/// four arrays have been dropped.
		/// </summary>
		public override void UnLoad()
		{
			_SheetDie_HighJump.UnLoad();
			_SheetDie_MissPlatform.UnLoad();
			_SheetDie_HitWall.UnLoad();
			_SheetDie_RunToRock.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at offset 0: the header takes bytes 0 to 7 and records start at 8. Each record is
		/// a 2-byte length plus the ID characters, then a 2-byte length plus the Text characters,
		/// so an ID "A1" with Text "Hi" takes 8 bytes and the next record starts at 16.
		/// </summary>
		public class SheetDie_HighJump : ClassSheet
        {
			/// <summary>
			/// Null until a Load reads a positive count; after that its length equals totalData and
			/// its order matches the file's record order.
			/// </summary>
			public PropertyDetail[] _propertyDetail;
			
			public SheetDie_HighJump(int beginByte) : base(beginByte)
            {                
            }
	        
	        /// <summary>
	        /// The record loop below follows the same outline in every sheet class of this loader:
	        /// header via base.Load, allocate totalData records, read the fields in fixed order,
	        /// then close the reader.
	        /// </summary>
	        public override void Load()
	        {
	            base.Load();
	            
	            // Guards against a zero or negative count; in that case no array is allocated and
	            // _propertyDetail keeps whatever value it already held.
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    // Records have to be read one after another: string lengths vary, so a
                    // record's start is only known after the previous record has been consumed.
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						// The Int16 argument is read first and gives a character count, not a byte
						// count; BinaryReader decodes as UTF-8 by default, so "é" counts as 1
						// character but uses 2 bytes. A negative count makes ReadChars throw.
						_propertyDetail[i].ID = new String(reader.ReadChars(reader.ReadInt16()));
						// Text has to be read after ID; swapping the two lines would load each
						// value into the other property while still consuming the same bytes.
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    // Closing the reader also closes the memory stream under it; the parsed
				    // strings stay in the record objects.
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Expects a prior Load that built the array; it drops each string, then the array,
	        /// then lets the base zero the counts.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].ID = null;
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			/// <summary>
			/// One row of the block; both columns are strings taken from length-prefixed character
			/// runs.
			/// </summary>
			public class PropertyDetail : ClassProperty
	        {	
				public String ID {get; set;}				
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same ID/Text layout as the high-jump sheet, but its header is read at bytes 97 to 104,
		/// so records start at 105; a 4-character ASCII ID with a 10-character ASCII Text takes
		/// 2+4+2+10 = 18 bytes.
		/// </summary>
		public class SheetDie_MissPlatform : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDie_MissPlatform(int beginByte) : base(beginByte)
            {                
            }
	        
	        /// <summary>
	        /// If the stream ends partway through the loop, ReadInt16 throws EndOfStreamException;
	        /// ReadChars would instead return fewer characters than requested.
	        /// </summary>
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// After this, totalData is 0 again, so the next Load fetches the resource and rereads
	        /// the header at offset 97.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].ID = null;
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String ID {get; set;}				
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// ID/Text block whose header sits at bytes 226 to 233; the first record starts at 234 and
		/// each later record follows right after the previous Text characters.
		/// </summary>
		public class SheetDie_HitWall : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDie_HitWall(int beginByte) : base(beginByte)
            {                
            }
	        
	        /// <summary>
	        /// Identical reading steps to the other three text sheets; only the beginByte given by
	        /// FileText differs.
	        /// </summary>
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears ID and Text on each row so the strings are collectable even if a caller still
	        /// holds a row object.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].ID = null;
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String ID {get; set;}				
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// ID/Text block at offset 275; its records start at 283, so the first record's ID length
		/// occupies bytes 283 and 284.
		/// </summary>
		public class SheetDie_RunToRock : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDie_RunToRock(int beginByte) : base(beginByte)
            {                
            }
	        
	        /// <summary>
	        /// If totalData comes out as 3, exactly six length-prefixed strings are read and the
	        /// reader stops right after the third Text.
	        /// </summary>
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Resets this sheet alone; the other text sheets keep their rows until their own
	        /// UnLoad runs.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].ID = null;
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String ID {get; set;}				
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups six tuning sheets at offsets 340, 504, 585, 726, 974 and 986 of the shared resource,
    /// mixing string columns with Int32 columns.
    /// </summary>
    public class FileDesign : ClassFile
    {
		public SheetSegment _SheetSegment;
		public SheetEffect _SheetEffect;
		public SheetTrickShot _SheetTrickShot;
		public SheetCharacterTest _SheetCharacterTest;
		public SheetConstant _SheetConstant;
		public SheetIAP _SheetIAP;
		
		/// <summary>
		/// Offsets rise in the same order as the fields are declared; each one is an absolute seek
		/// target, not a distance from the previous sheet.
		/// </summary>
		public FileDesign()
		{
			_SheetSegment = new SheetSegment(340);
			_SheetEffect = new SheetEffect(504);
			_SheetTrickShot = new SheetTrickShot(585);
			_SheetCharacterTest = new SheetCharacterTest(726);
			_SheetConstant = new SheetConstant(974);
			_SheetIAP = new SheetIAP(986);
		}

	    /// <summary>
	    /// Each sheet reloads the resource and seeks on its own, so a failure in one sheet leaves
	    /// the sheets already loaded filled in.
	    /// </summary>
	    public override void Load()
	    {
	        base.Load();
		    _SheetSegment.Load();
		    _SheetEffect.Load();
		    _SheetTrickShot.Load();
		    _SheetCharacterTest.Load();
		    _SheetConstant.Load();
		    _SheetIAP.Load();
	    }

		public override void UnLoad()
		{
			_SheetSegment.UnLoad();
			_SheetEffect.UnLoad();
			_SheetTrickShot.UnLoad();
			_SheetCharacterTest.UnLoad();
			_SheetConstant.UnLoad();
			_SheetIAP.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 340 with records from 348: a segment string followed by two Int32 values; a
		/// segment "S1" gives a record of 2+2+4+4 = 12 bytes.
		/// </summary>
		public class SheetSegment : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetSegment(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						// The string comes first in each record, so speed's position depends on
						// the string's length: with "S1" it starts 4 bytes into the record.
						_propertyDetail[i].segment = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].speed = reader.ReadInt32();						    
						_propertyDetail[i].gravity = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only the segment string needs clearing; speed and gravity are value types and go
	        /// away with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].segment = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String segment {get; set;}				
				public int speed {get; set;}				
				public int gravity {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 504 with records from 512; each record holds five strings in a fixed order, so
		/// five 3-character ASCII values take 5 × (2+3) = 25 bytes.
		/// </summary>
		public class SheetEffect : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetEffect(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						// These five reads consume their bytes in the order written; a new column
						// has to be added at the position it holds in the asset, or every later
						// column shifts.
						_propertyDetail[i].Quality = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].CloudSmoke = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].DustCloud = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].SkyboxCloud = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Shadow = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears all five strings on each row before the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Quality = null;
						_propertyDetail[i].CloudSmoke = null;
						_propertyDetail[i].DustCloud = null;
						_propertyDetail[i].SkyboxCloud = null;
						_propertyDetail[i].Shadow = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Quality {get; set;}				
				public String CloudSmoke {get; set;}				
				public String DustCloud {get; set;}				
				public String SkyboxCloud {get; set;}				
				public String Shadow {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 585 with records from 593: a type string, an Int32 point, then a text string;
		/// with type "Flip" the point bytes start at offset 6 within the record.
		/// </summary>
		public class SheetTrickShot : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTrickShot(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = new String(reader.ReadChars(reader.ReadInt16()));
						// The Int32 sits between two strings, so it has no fixed offset inside the
						// record and can only be reached by reading the type string first.
						_propertyDetail[i].point = reader.ReadInt32();						    
						_propertyDetail[i].text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears type and text; point is a value type and needs no clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].type = null;			
						_propertyDetail[i].text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String type {get; set;}				
				public int point {get; set;}				
				public String text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 726 with records from 734: an Int32 id, a name string, then an Int32 trophyBuy;
		/// a name "Ann" gives 4+5+4 = 13 bytes.
		/// </summary>
		public class SheetCharacterTest : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacterTest(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].id = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].trophyBuy = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only name holds a reference; id and trophyBuy go away with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int id {get; set;}				
				public String name {get; set;}				
				public int trophyBuy {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 974 with records from 982; each record is a single Int32, so record k starts at
		/// 982 + 4k, for example record 2 at 990.
		/// </summary>
		public class SheetConstant : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetConstant(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						// Read as a signed Int32, so bytes FF FF FF FF give -1, not a large
						// positive amount.
						_propertyDetail[i].revive_coin = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// The loop body is empty because the record holds only an int; dropping the array
	        /// releases everything.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int revive_coin {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 986: the record class has no columns, so Load reads the two header
		/// counts and then builds totalData empty objects without consuming any record bytes.
		/// </summary>
		public class SheetIAP : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetIAP(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						// Nothing is read per row here; the array length is the only data this
						// sheet exposes.
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups five quest and achievement sheets at offsets 994, 9591, 14983, 15244 and 15856, each
    /// parsed by its own hard-coded field list.
    /// </summary>
    public class FileSkyDance_Challenges : ClassFile
    {
		public Sheetquest_design _Sheetquest_design;
		public Sheetquest_type _Sheetquest_type;
		public Sheetquest_achievement_type _Sheetquest_achievement_type;
		public Sheetachievements _Sheetachievements;
		public Sheetquest_design_old _Sheetquest_design_old;
		
		/// <summary>
		/// Each offset is only a seek target; nothing here checks that one block ends before the
		/// next begins.
		/// </summary>
		public FileSkyDance_Challenges()
		{
			_Sheetquest_design = new Sheetquest_design(994);
			_Sheetquest_type = new Sheetquest_type(9591);
			_Sheetquest_achievement_type = new Sheetquest_achievement_type(14983);
			_Sheetachievements = new Sheetachievements(15244);
			_Sheetquest_design_old = new Sheetquest_design_old(15856);
		}

	    public override void Load()
	    {
	        base.Load();
		    _Sheetquest_design.Load();
		    _Sheetquest_type.Load();
		    _Sheetquest_achievement_type.Load();
		    _Sheetachievements.Load();
		    _Sheetquest_design_old.Load();
	    }

		public override void UnLoad()
		{
			_Sheetquest_design.UnLoad();
			_Sheetquest_type.UnLoad();
			_Sheetquest_achievement_type.UnLoad();
			_Sheetachievements.UnLoad();
			_Sheetquest_design_old.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 994 with records from 1002: Int32 challenge, Single score_multiplier, quest_id
		/// string, then Int32 value and value_2; with quest_id "run" a record takes 4+4+5+4+4 = 21
		/// bytes.
		/// </summary>
		public class Sheetquest_design : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetquest_design(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].challenge = reader.ReadInt32();
						// ReadSingle takes 4 bytes as an IEEE 754 float, so bytes 00 00 C0 3F give
						// 1.5.
						_propertyDetail[i].score_multiplier = reader.ReadSingle();						    
						_propertyDetail[i].quest_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].value_2 = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only quest_id needs clearing; the numeric columns go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].quest_id = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int challenge {get; set;}				
				public float score_multiplier {get; set;}				
				public String quest_id {get; set;}				
				public int value {get; set;}				
				public int value_2 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 9591 with records from 9599: quest_id and quest_description, both
		/// length-prefixed strings read in that order.
		/// </summary>
		public class Sheetquest_type : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetquest_type(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].quest_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].quest_description = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears both strings on every row, then the base zeroes the counts so offset 9591 is
	        /// read again on the next Load.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].quest_id = null;
						_propertyDetail[i].quest_description = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String quest_id {get; set;}				
				public String quest_description {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same two-string layout as the quest-type sheet but read from offset 14983; it is a
		/// separate class, so it can change without touching the other.
		/// </summary>
		public class Sheetquest_achievement_type : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetquest_achievement_type(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].quest_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].quest_description = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears quest_id and quest_description for each row before dropping the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].quest_id = null;
						_propertyDetail[i].quest_description = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String quest_id {get; set;}				
				public String quest_description {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 15244 with records from 15252: three strings (ios id, android id, ios type)
		/// followed by two Int32s; three 4-character ids and types give 3 × 6 + 8 = 26 bytes.
		/// </summary>
		public class Sheetachievements : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetachievements(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].quest_ios_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].quest_android_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].quest_ios_type = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].quest_ios_value = reader.ReadInt32();						    
						_propertyDetail[i].quest_ios_points = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the three string columns; quest_ios_value and quest_ios_points are ints and
	        /// go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].quest_ios_id = null;
						_propertyDetail[i].quest_android_id = null;
						_propertyDetail[i].quest_ios_type = null;
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String quest_ios_id {get; set;}				
				public String quest_android_id {get; set;}				
				public String quest_ios_type {get; set;}				
				public int quest_ios_value {get; set;}				
				public int quest_ios_points {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 15856 with records from 15864: Int32 challenge, quest_id string, Int32 value,
		/// Int32 value_2; it lacks the float column of Sheetquest_design, so the two layouts are
		/// not interchangeable.
		/// </summary>
		public class Sheetquest_design_old : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetquest_design_old(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].challenge = reader.ReadInt32();						    
						_propertyDetail[i].quest_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].value_2 = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only quest_id needs clearing here.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].quest_id = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int challenge {get; set;}				
				public String quest_id {get; set;}				
				public int value {get; set;}				
				public int value_2 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups a numeric daily-quest table at 23220 and a matching string table at 23348.
    /// </summary>
    public class FileSkyDance_DailyQuest : ClassFile
    {
		public SheetDaily_Quest _SheetDaily_Quest;
		public SheetDaily_Description _SheetDaily_Description;
		
		public FileSkyDance_DailyQuest()
		{
			_SheetDaily_Quest = new SheetDaily_Quest(23220);
			_SheetDaily_Description = new SheetDaily_Description(23348);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetDaily_Quest.Load();
		    _SheetDaily_Description.Load();
	    }

		public override void UnLoad()
		{
			_SheetDaily_Quest.UnLoad();
			_SheetDaily_Description.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 23220 with records from 23228; six Int32s make a 24-byte record, so record k
		/// starts at 23228 + 24k, for example record 2 at 23276.
		/// </summary>
		public class SheetDaily_Quest : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDaily_Quest(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						// group is read first; the five day columns follow in order from day_1 to
						// day_5, and the reads must stay in that order.
						_propertyDetail[i].group = reader.ReadInt32();						    
						_propertyDetail[i].day_1 = reader.ReadInt32();						    
						_propertyDetail[i].day_2 = reader.ReadInt32();						    
						_propertyDetail[i].day_3 = reader.ReadInt32();						    
						_propertyDetail[i].day_4 = reader.ReadInt32();						    
						_propertyDetail[i].day_5 = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Nothing but ints per row, so the empty loop leaves only the array to drop.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int group {get; set;}				
				public int day_1 {get; set;}				
				public int day_2 {get; set;}				
				public int day_3 {get; set;}				
				public int day_4 {get; set;}				
				public int day_5 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 23348 with records from 23356; five strings named day_1 to day_5 that share
		/// their names with the ints of the quest sheet but hold text.
		/// </summary>
		public class SheetDaily_Description : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDaily_Description(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].day_1 = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].day_2 = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].day_3 = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].day_4 = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].day_5 = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears all five day strings before the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].day_1 = null;
						_propertyDetail[i].day_2 = null;
						_propertyDetail[i].day_3 = null;
						_propertyDetail[i].day_4 = null;
						_propertyDetail[i].day_5 = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			/// <summary>
			/// Same property names as SheetDaily_Quest.PropertyDetail but typed String; the two are
			/// separate nested classes.
			/// </summary>
			public class PropertyDetail : ClassProperty
	        {	
				public String day_1 {get; set;}				
				public String day_2 {get; set;}				
				public String day_3 {get; set;}				
				public String day_4 {get; set;}				
				public String day_5 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups two bonus sheets at 23751 and 23775, both made only of Int32 columns.
    /// </summary>
    public class FileSkyDance_BonusBox : ClassFile
    {
		public SheetBonus_Box _SheetBonus_Box;
		public SheetBonus_Character _SheetBonus_Character;
		
		public FileSkyDance_BonusBox()
		{
			_SheetBonus_Box = new SheetBonus_Box(23751);
			_SheetBonus_Character = new SheetBonus_Character(23775);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetBonus_Box.Load();
		    _SheetBonus_Character.Load();
	    }

		public override void UnLoad()
		{
			_SheetBonus_Box.UnLoad();
			_SheetBonus_Character.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 23751 with records from 23759; four Int32s make a 16-byte record, so record k
		/// starts at 23759 + 16k, for example record 1 at 23775.
		/// </summary>
		public class SheetBonus_Box : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetBonus_Box(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].coin = reader.ReadInt32();						    
						_propertyDetail[i].coin_no_character = reader.ReadInt32();						    
						_propertyDetail[i].star = reader.ReadInt32();						    
						_propertyDetail[i].time = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// All columns are ints, so dropping the array is the whole clean-up.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int coin {get; set;}				
				public int coin_no_character {get; set;}				
				public int star {get; set;}				
				public int time {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 23775 with records from 23783; three Int32s make 12 bytes per record. percent
		/// is an Int32 here, unlike the float percent in the reward sheets.
		/// </summary>
		public class SheetBonus_Character : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetBonus_Character(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].character_index = reader.ReadInt32();						    
						_propertyDetail[i].skin_index = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the base call re-arms the header read at 23775.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int character_index {get; set;}				
				public int skin_index {get; set;}				
				public int percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups a two-int pairing sheet at 23843 and a relic definition sheet at 24147.
    /// </summary>
    public class FileSkyDance_Relic : ClassFile
    {
		public SheetReview _SheetReview;
		public SheetRelics _SheetRelics;
		
		public FileSkyDance_Relic()
		{
			_SheetReview = new SheetReview(23843);
			_SheetRelics = new SheetRelics(24147);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetReview.Load();
		    _SheetRelics.Load();
	    }

		public override void UnLoad()
		{
			_SheetReview.UnLoad();
			_SheetRelics.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 23843 with records from 23851; each record is an Int32 character_id then an
		/// Int32 relic_id, 8 bytes, so record k starts at 23851 + 8k.
		/// </summary>
		public class SheetReview : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReview(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].character_id = reader.ReadInt32();						    
						_propertyDetail[i].relic_id = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing before the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int character_id {get; set;}				
				public int relic_id {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 24147 with records from 24155: Int32 id, relic string, desc string, Single
		/// multiply_score, quest string, Int32 value, Int32 old_value. With relic "Orb", desc "x2"
		/// and quest "jump" a record takes 4+5+4+4+6+4+4 = 31 bytes.
		/// </summary>
		public class SheetRelics : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetRelics(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].id = reader.ReadInt32();						    
						_propertyDetail[i].relic = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));
						// The float sits after two variable-length strings, so its position within
						// the record shifts with their lengths.
						_propertyDetail[i].multiply_score = reader.ReadSingle();						    
						_propertyDetail[i].quest = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].old_value = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the three string columns; id, multiply_score, value and old_value are value
	        /// types.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].relic = null;
						_propertyDetail[i].desc = null;
						_propertyDetail[i].quest = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int id {get; set;}				
				public String relic {get; set;}				
				public String desc {get; set;}				
				public float multiply_score {get; set;}				
				public String quest {get; set;}				
				public int value {get; set;}				
				public int old_value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups four daily-reward sheets at 29263, 29295, 29339 and 29355.
    /// </summary>
    public class FileSkyDance_DailyReward : ClassFile
    {
		public SheetReward _SheetReward;
		public SheetLarge_Reward _SheetLarge_Reward;
		public SheetTime _SheetTime;
		public SheetReward_Character_Error _SheetReward_Character_Error;
		
		public FileSkyDance_DailyReward()
		{
			_SheetReward = new SheetReward(29263);
			_SheetLarge_Reward = new SheetLarge_Reward(29295);
			_SheetTime = new SheetTime(29339);
			_SheetReward_Character_Error = new SheetReward_Character_Error(29355);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetReward.Load();
		    _SheetLarge_Reward.Load();
		    _SheetTime.Load();
		    _SheetReward_Character_Error.Load();
	    }

		public override void UnLoad()
		{
			_SheetReward.UnLoad();
			_SheetLarge_Reward.UnLoad();
			_SheetTime.UnLoad();
			_SheetReward_Character_Error.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 29263 with records from 29271; Int32 type, Int32 value and Single percent make
		/// 12 bytes, so record k starts at 29271 + 12k.
		/// </summary>
		public class SheetReward : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						// percent is read as a float, so a stored 0.25 arrives as 0.25 rather than
						// being scaled to 25.
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int and float columns only; the empty loop leaves the array drop as the whole
	        /// clean-up.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same 12-byte layout as SheetReward but read from 29295, with records from 29303; a
		/// separate class, so each table's layout can change on its own.
		/// </summary>
		public class SheetLarge_Reward : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetLarge_Reward(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows; the array drop plus the base reset is all that happens.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 29339 with records from 29347; two Int32s per record, 8 bytes, so record 1
		/// starts at 29355.
		/// </summary>
		public class SheetTime : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTime(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].time = reader.ReadInt32();						    
						_propertyDetail[i].percent_receive_character = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows, so the loop body stays empty.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int time {get; set;}				
				public int percent_receive_character {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 29355: Load reads the two counts and builds totalData empty rows
		/// without consuming further bytes.
		/// </summary>
		public class SheetReward_Character_Error : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward_Character_Error(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Rows carry no data; dropping the array and zeroing the counts is all that happens.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups three weekly-sale sheets at 29363, 29371 and 29383.
    /// </summary>
    public class FileSkyDance_WeeklySaleOff : ClassFile
    {
		public SheetCharacter _SheetCharacter;
		public SheetSaleOff _SheetSaleOff;
		public SheetPromotion_Line _SheetPromotion_Line;
		
		public FileSkyDance_WeeklySaleOff()
		{
			_SheetCharacter = new SheetCharacter(29363);
			_SheetSaleOff = new SheetSaleOff(29371);
			_SheetPromotion_Line = new SheetPromotion_Line(29383);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetCharacter.Load();
		    _SheetSaleOff.Load();
		    _SheetPromotion_Line.Load();
	    }

		public override void UnLoad()
		{
			_SheetCharacter.UnLoad();
			_SheetSaleOff.UnLoad();
			_SheetPromotion_Line.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Header-only sheet at 29363; its rows have no columns, so only the count from the header
		/// is kept.
		/// </summary>
		public class SheetCharacter : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 29371 with records from 29379; one Int32 per record, so record k starts at
		/// 29379 + 4k.
		/// </summary>
		public class SheetSaleOff : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetSaleOff(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].coin_sale_off = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int coin_sale_off {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 29383 with records from 29391; day, month, year and character_id are four
		/// Int32s, 16 bytes per record. They are stored as raw numbers, with no check that they
		/// form a real date.
		/// </summary>
		public class SheetPromotion_Line : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPromotion_Line(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].day = reader.ReadInt32();						    
						_propertyDetail[i].month = reader.ReadInt32();						    
						_propertyDetail[i].year = reader.ReadInt32();						    
						_propertyDetail[i].character_id = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the base call re-arms the header read at 29383.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int day {get; set;}				
				public int month {get; set;}				
				public int year {get; set;}				
				public int character_id {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups a timed-gift sheet at 29439 and two weighted reward sheets at 29507 and 29623.
    /// </summary>
    public class FileSkyDance_FreeGift : ClassFile
    {
		public SheetTime _SheetTime;
		public SheetReward_1 _SheetReward_1;
		public SheetReward_2 _SheetReward_2;
		
		public FileSkyDance_FreeGift()
		{
			_SheetTime = new SheetTime(29439);
			_SheetReward_1 = new SheetReward_1(29507);
			_SheetReward_2 = new SheetReward_2(29623);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetTime.Load();
		    _SheetReward_1.Load();
		    _SheetReward_2.Load();
	    }

		public override void UnLoad()
		{
			_SheetTime.UnLoad();
			_SheetReward_1.UnLoad();
			_SheetReward_2.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 29439 with records from 29447; minutes, reward_type and value are three Int32s,
		/// 12 bytes per record. This nested SheetTime is a different type from the one in the
		/// daily-reward group.
		/// </summary>
		public class SheetTime : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTime(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].minutes = reader.ReadInt32();						    
						_propertyDetail[i].reward_type = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the empty loop leaves only the array drop.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int minutes {get; set;}				
				public int reward_type {get; set;}				
				public int value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 29507 with records from 29515: Int32 type, name string, Int32 value, Single
		/// percent; a name "Coin" gives 4+6+4+4 = 18 bytes.
		/// </summary>
		public class SheetReward_1 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward_1(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only name holds a reference and is cleared; type, value and percent are value types.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String name {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same four-column layout as SheetReward_1, read from 29623 with records from 29631.
		/// </summary>
		public class SheetReward_2 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward_2(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name on each row before the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String name {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups six pet sheets at offsets 29739 to 32002, mixing definition rows, text rows and level
    /// tables.
    /// </summary>
    public class FileSkyDance_Pets : ClassFile
    {
		public SheetPets _SheetPets;
		public SheetPets_des _SheetPets_des;
		public SheetPets_Skill_Description _SheetPets_Skill_Description;
		public SheetCoin_Booster _SheetCoin_Booster;
		public SheetStar_Booster _SheetStar_Booster;
		public SheetLure_Master _SheetLure_Master;
		
		public FileSkyDance_Pets()
		{
			_SheetPets = new SheetPets(29739);
			_SheetPets_des = new SheetPets_des(30194);
			_SheetPets_Skill_Description = new SheetPets_Skill_Description(31519);
			_SheetCoin_Booster = new SheetCoin_Booster(31746);
			_SheetStar_Booster = new SheetStar_Booster(31874);
			_SheetLure_Master = new SheetLure_Master(32002);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetPets.Load();
		    _SheetPets_des.Load();
		    _SheetPets_Skill_Description.Load();
		    _SheetCoin_Booster.Load();
		    _SheetStar_Booster.Load();
		    _SheetLure_Master.Load();
	    }

		public override void UnLoad()
		{
			_SheetPets.UnLoad();
			_SheetPets_des.UnLoad();
			_SheetPets_Skill_Description.UnLoad();
			_SheetCoin_Booster.UnLoad();
			_SheetStar_Booster.UnLoad();
			_SheetLure_Master.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 29739 with records from 29747: Int32 Index_In_Game, name string, then eight
		/// Int32s (type, star and three skill/level pairs). A name "Fox" gives 4+5+32 = 41 bytes.
		/// </summary>
		public class SheetPets : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPets(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Index_In_Game = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].star = reader.ReadInt32();						    
						// Each skill id is followed immediately by its level, so the reads
						// alternate id then level three times.
						_propertyDetail[i].skill_1 = reader.ReadInt32();						    
						_propertyDetail[i].skill_1_lvl = reader.ReadInt32();						    
						_propertyDetail[i].skill_2 = reader.ReadInt32();						    
						_propertyDetail[i].skill_2_lvl = reader.ReadInt32();						    
						_propertyDetail[i].skill_3 = reader.ReadInt32();						    
						_propertyDetail[i].skill_3_lvl = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only name needs clearing; the nine int columns go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Index_In_Game {get; set;}				
				public String name {get; set;}				
				public int type {get; set;}				
				public int star {get; set;}				
				public int skill_1 {get; set;}				
				public int skill_1_lvl {get; set;}				
				public int skill_2 {get; set;}				
				public int skill_2_lvl {get; set;}				
				public int skill_3 {get; set;}				
				public int skill_3_lvl {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 30194 with records from 30202; each record is a name string followed by a desc
		/// string.
		/// </summary>
		public class SheetPets_des : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPets_des(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name and desc on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public String desc {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same two-string layout as the pet description sheet, read from 31519 with records from
		/// 31527.
		/// </summary>
		public class SheetPets_Skill_Description : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPets_Skill_Description(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears both strings per row, then the base zeroes the counts.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public String desc {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 31746 with records from 31754; Int32 Lv, Int32 star_price and Single value make
		/// 12 bytes, so record k starts at 31754 + 12k.
		/// </summary>
		public class SheetCoin_Booster : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCoin_Booster(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].star_price = reader.ReadInt32();						    
						// value is read as a float here, while the star and lure sheets read the
						// same-named column as an Int32.
						_propertyDetail[i].value = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows only; the array drop is all the clean-up.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int star_price {get; set;}				
				public float value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 31874 with records from 31882; three Int32s, 12 bytes. value uses ReadInt32, so
		/// reading it with ReadSingle instead would turn a stored 1 into about 1.4e-45.
		/// </summary>
		public class SheetStar_Booster : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetStar_Booster(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].star_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int star_price {get; set;}				
				public int value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same three-Int32 layout as SheetStar_Booster, read from 32002 with records from 32010,
		/// so record 1 starts at 32022.
		/// </summary>
		public class SheetLure_Master : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetLure_Master(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].star_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the base call re-arms the header read at 32002.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int star_price {get; set;}				
				public int value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups seven shop sheets at offsets 32130 to 34201: item texts, level tables and a
    /// store-product table.
    /// </summary>
    public class FileSkyDance_Shop : ClassFile
    {
		public SheetSingle_Use _SheetSingle_Use;
		public SheetPower_Up_Description _SheetPower_Up_Description;
		public SheetCoin_Magnet _SheetCoin_Magnet;
		public SheetStar_Magnet _SheetStar_Magnet;
		public SheetTimeshift _SheetTimeshift;
		public SheetIAP _SheetIAP;
		public SheetHead_Start _SheetHead_Start;
		
		public FileSkyDance_Shop()
		{
			_SheetSingle_Use = new SheetSingle_Use(32130);
			_SheetPower_Up_Description = new SheetPower_Up_Description(32425);
			_SheetCoin_Magnet = new SheetCoin_Magnet(32685);
			_SheetStar_Magnet = new SheetStar_Magnet(32813);
			_SheetTimeshift = new SheetTimeshift(32941);
			_SheetIAP = new SheetIAP(33069);
			_SheetHead_Start = new SheetHead_Start(34201);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetSingle_Use.Load();
		    _SheetPower_Up_Description.Load();
		    _SheetCoin_Magnet.Load();
		    _SheetStar_Magnet.Load();
		    _SheetTimeshift.Load();
		    _SheetIAP.Load();
		    _SheetHead_Start.Load();
	    }

		public override void UnLoad()
		{
			_SheetSingle_Use.UnLoad();
			_SheetPower_Up_Description.UnLoad();
			_SheetCoin_Magnet.UnLoad();
			_SheetStar_Magnet.UnLoad();
			_SheetTimeshift.UnLoad();
			_SheetIAP.UnLoad();
			_SheetHead_Start.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 32130 with records from 32138: name string, desc string, Int32 coin_price; a
		/// name "Bomb" with desc "Boom" gives 6+6+4 = 16 bytes.
		/// </summary>
		public class SheetSingle_Use : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetSingle_Use(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].coin_price = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name and desc; coin_price is a value type.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public String desc {get; set;}				
				public int coin_price {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 32425 with records from 32433; each record is a name string followed by a desc
		/// string.
		/// </summary>
		public class SheetPower_Up_Description : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPower_Up_Description(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears both strings on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public String desc {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 32685 with records from 32693; Int32 Lv, Int32 coin_price and Single value, 12
		/// bytes, so record k starts at 32693 + 12k.
		/// </summary>
		public class SheetCoin_Magnet : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCoin_Magnet(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].coin_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows; the loop body stays empty.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int coin_price {get; set;}				
				public float value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same 12-byte layout as the coin magnet sheet, read from 32813 with records from 32821.
		/// </summary>
		public class SheetStar_Magnet : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetStar_Magnet(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].coin_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int coin_price {get; set;}				
				public float value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same 12-byte Lv/coin_price/value layout, read from 32941 with records from 32949, so
		/// record 2 starts at 32973.
		/// </summary>
		public class SheetTimeshift : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTimeshift(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].coin_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows; the base call re-arms the header read at 32941.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int coin_price {get; set;}				
				public float value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 33069 with records from 33077: type, name and price strings, Int32 value, then
		/// Store_ID, Apple_ID and Google_ID strings and an Int32 Product_Type. price is kept as
		/// text exactly as stored. This nested SheetIAP is a different type from the column-less
		/// one in FileDesign.
		/// </summary>
		public class SheetIAP : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetIAP(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].price = new String(reader.ReadChars(reader.ReadInt16()));
						// value sits between the third and fourth strings, so its position depends
						// on the lengths of type, name and price.
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].Store_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Apple_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Google_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Product_Type = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the six string columns; value and Product_Type are value types.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].type = null;
						_propertyDetail[i].name = null;
						_propertyDetail[i].price = null;
						_propertyDetail[i].Store_ID = null;
						_propertyDetail[i].Apple_ID = null;
						_propertyDetail[i].Google_ID = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String type {get; set;}				
				public String name {get; set;}				
				public String price {get; set;}				
				public int value {get; set;}				
				public String Store_ID {get; set;}				
				public String Apple_ID {get; set;}				
				public String Google_ID {get; set;}				
				public int Product_Type {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 34201 with records from 34209; Lv, coin_price, value and road_pass are four
		/// Int32s, 16 bytes, so record k starts at 34209 + 16k.
		/// </summary>
		public class SheetHead_Start : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetHead_Start(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Lv = reader.ReadInt32();						    
						_propertyDetail[i].coin_price = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].road_pass = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the empty loop leaves only the array drop.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Lv {get; set;}				
				public int coin_price {get; set;}				
				public int value {get; set;}				
				public int road_pass {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups five general sheets at offsets 34369 to 35551: a speed table, a level table, tips and
    /// two area tables.
    /// </summary>
    public class FileSkyDance_Overall : ClassFile
    {
		public SheetScoreBySpeed _SheetScoreBySpeed;
		public SheetMarMap _SheetMarMap;
		public SheetTip _SheetTip;
		public SheetMars_Area _SheetMars_Area;
		public SheetIce_Area _SheetIce_Area;
		
		public FileSkyDance_Overall()
		{
			_SheetScoreBySpeed = new SheetScoreBySpeed(34369);
			_SheetMarMap = new SheetMarMap(34481);
			_SheetTip = new SheetTip(34513);
			_SheetMars_Area = new SheetMars_Area(35158);
			_SheetIce_Area = new SheetIce_Area(35551);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetScoreBySpeed.Load();
		    _SheetMarMap.Load();
		    _SheetTip.Load();
		    _SheetMars_Area.Load();
		    _SheetIce_Area.Load();
	    }

		public override void UnLoad()
		{
			_SheetScoreBySpeed.UnLoad();
			_SheetMarMap.UnLoad();
			_SheetTip.UnLoad();
			_SheetMars_Area.UnLoad();
			_SheetIce_Area.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 34369 with records from 34377; Int32 speed plus Single multiply_score make 8
		/// bytes, so record k starts at 34377 + 8k.
		/// </summary>
		public class SheetScoreBySpeed : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetScoreBySpeed(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].speed = reader.ReadInt32();						    
						_propertyDetail[i].multiply_score = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Value-type rows only.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int speed {get; set;}				
				public float multiply_score {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 34481 with records from 34489; two Int32s per record, 8 bytes, so record 2
		/// starts at 34505.
		/// </summary>
		public class SheetMarMap : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetMarMap(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].difficult = reader.ReadInt32();						    
						_propertyDetail[i].point_to_reach_next_level = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int difficult {get; set;}				
				public int point_to_reach_next_level {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 34513 with records from 34521: Int32 num then a text string; a 20-character
		/// ASCII tip takes 4+2+20 = 26 bytes.
		/// </summary>
		public class SheetTip : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTip(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].num = reader.ReadInt32();						    
						_propertyDetail[i].text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears text on each row; num goes with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int num {get; set;}				
				public String text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 35158 with records from 35166: Area and Name strings, Int32 Segment_ID, then a
		/// Notify string; the int's position shifts with the first two strings.
		/// </summary>
		public class SheetMars_Area : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetMars_Area(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Area = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Segment_ID = reader.ReadInt32();						    
						_propertyDetail[i].Notify = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Area, Name and Notify; Segment_ID is a value type.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Area = null;
						_propertyDetail[i].Name = null;
						_propertyDetail[i].Notify = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Area {get; set;}				
				public String Name {get; set;}				
				public int Segment_ID {get; set;}				
				public String Notify {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same Area/Name/Segment_ID/Notify layout as the Mars sheet, read from 35551 with records
		/// from 35559.
		/// </summary>
		public class SheetIce_Area : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetIce_Area(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Area = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Segment_ID = reader.ReadInt32();						    
						_propertyDetail[i].Notify = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the three string columns on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Area = null;
						_propertyDetail[i].Name = null;
						_propertyDetail[i].Notify = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Area {get; set;}				
				public String Name {get; set;}				
				public int Segment_ID {get; set;}				
				public String Notify {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups three character sheets at 35993, 37193 and 42430.
    /// </summary>
    public class FileSkyDance_Character : ClassFile
    {
		public SheetCharacter _SheetCharacter;
		public SheetCharacter_Des _SheetCharacter_Des;
		public SheetCharacter_shard _SheetCharacter_shard;
		
		public FileSkyDance_Character()
		{
			_SheetCharacter = new SheetCharacter(35993);
			_SheetCharacter_Des = new SheetCharacter_Des(37193);
			_SheetCharacter_shard = new SheetCharacter_shard(42430);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetCharacter.Load();
		    _SheetCharacter_Des.Load();
		    _SheetCharacter_shard.Load();
	    }

		public override void UnLoad()
		{
			_SheetCharacter.UnLoad();
			_SheetCharacter_Des.UnLoad();
			_SheetCharacter_shard.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 35993 with records from 36001: Int32 Index_In_game, name string, then five
		/// Int32s (type, coin_price, skin_1 to skin_3); a name "Ava" gives 4+5+20 = 29 bytes. This
		/// nested SheetCharacter is distinct from the same-named sheets in other groups.
		/// </summary>
		public class SheetCharacter : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Index_In_game = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].coin_price = reader.ReadInt32();						    
						_propertyDetail[i].skin_1 = reader.ReadInt32();						    
						_propertyDetail[i].skin_2 = reader.ReadInt32();						    
						_propertyDetail[i].skin_3 = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only name needs clearing; the six int columns go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int Index_In_game {get; set;}				
				public String name {get; set;}				
				public int type {get; set;}				
				public int coin_price {get; set;}				
				public int skin_1 {get; set;}				
				public int skin_2 {get; set;}				
				public int skin_3 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 37193 with records from 37201; each record is a name string followed by a
		/// description string.
		/// </summary>
		public class SheetCharacter_Des : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter_Des(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].description = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name and description per row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].description = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public String description {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 42430 with records from 42438: Int32 id, name and rarity strings, Int32 shard,
		/// Int32 coin_per_shard. rarity stays as text exactly as stored.
		/// </summary>
		public class SheetCharacter_shard : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter_shard(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].id = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].rarity = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].shard = reader.ReadInt32();						    
						_propertyDetail[i].coin_per_shard = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name and rarity; the three int columns go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].rarity = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int id {get; set;}				
				public String name {get; set;}				
				public String rarity {get; set;}				
				public int shard {get; set;}				
				public int coin_per_shard {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups eight treasure-hunt sheets at offsets 43468 to 43986, three of which have no columns
    /// and expose only their row counts.
    /// </summary>
    public class FileSkyDance_WeeklyTreasureHunt : ClassFile
    {
		public SheetParameter _SheetParameter;
		public SheetCharacter_Reward _SheetCharacter_Reward;
		public SheetReward1 _SheetReward1;
		public SheetReward2 _SheetReward2;
		public SheetReward3 _SheetReward3;
		public SheetEvent_Line _SheetEvent_Line;
		public SheetReward_list _SheetReward_list;
		public SheetParameter_Smallchest _SheetParameter_Smallchest;
		
		public FileSkyDance_WeeklyTreasureHunt()
		{
			_SheetParameter = new SheetParameter(43468);
			_SheetCharacter_Reward = new SheetCharacter_Reward(43560);
			_SheetReward1 = new SheetReward1(43568);
			_SheetReward2 = new SheetReward2(43639);
			_SheetReward3 = new SheetReward3(43719);
			_SheetEvent_Line = new SheetEvent_Line(43802);
			_SheetReward_list = new SheetReward_list(43978);
			_SheetParameter_Smallchest = new SheetParameter_Smallchest(43986);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetParameter.Load();
		    _SheetCharacter_Reward.Load();
		    _SheetReward1.Load();
		    _SheetReward2.Load();
		    _SheetReward3.Load();
		    _SheetEvent_Line.Load();
		    _SheetReward_list.Load();
		    _SheetParameter_Smallchest.Load();
	    }

		public override void UnLoad()
		{
			_SheetParameter.UnLoad();
			_SheetCharacter_Reward.UnLoad();
			_SheetReward1.UnLoad();
			_SheetReward2.UnLoad();
			_SheetReward3.UnLoad();
			_SheetEvent_Line.UnLoad();
			_SheetReward_list.UnLoad();
			_SheetParameter_Smallchest.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 43468 with records from 43476; seven Int32s make 28 bytes, so record k starts
		/// at 43476 + 28k, for example record 1 at 43504. min_shard and max_shard are read
		/// independently, with no check on their order.
		/// </summary>
		public class SheetParameter : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetParameter(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].box = reader.ReadInt32();						    
						_propertyDetail[i].distance_percent = reader.ReadInt32();						    
						_propertyDetail[i].free_time_in_a_day = reader.ReadInt32();						    
						_propertyDetail[i].star_price = reader.ReadInt32();						    
						_propertyDetail[i].character_percent = reader.ReadInt32();						    
						_propertyDetail[i].min_shard = reader.ReadInt32();						    
						_propertyDetail[i].max_shard = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the empty loop leaves only the array drop.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int box {get; set;}				
				public int distance_percent {get; set;}				
				public int free_time_in_a_day {get; set;}				
				public int star_price {get; set;}				
				public int character_percent {get; set;}				
				public int min_shard {get; set;}				
				public int max_shard {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 43560; the rows have no columns, so totalData is its only data.
		/// </summary>
		public class SheetCharacter_Reward : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter_Reward(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Column-less rows; the array drop and counter reset are all that happens.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 43568 with records from 43576: Int32 type, name string, Int32 value, Single
		/// percent; a name "Gem" gives 4+5+4+4 = 17 bytes.
		/// </summary>
		public class SheetReward1 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward1(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String name {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same type/name/value/percent layout, read from 43639 with records from 43647.
		/// </summary>
		public class SheetReward2 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward2(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name on each row before the base zeroes the counts.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String name {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same four-column layout again, read from 43719 with records from 43727.
		/// </summary>
		public class SheetReward3 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward3(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadSingle();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String name {get; set;}				
				public int value {get; set;}				
				public float percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 43802 with records from 43810; week, character_id and pet_id are three Int32s,
		/// 12 bytes, so record k starts at 43810 + 12k.
		/// </summary>
		public class SheetEvent_Line : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetEvent_Line(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].week = reader.ReadInt32();						    
						_propertyDetail[i].character_id = reader.ReadInt32();						    
						_propertyDetail[i].pet_id = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int week {get; set;}				
				public int character_id {get; set;}				
				public int pet_id {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 43978; Load builds totalData empty rows and reads no further bytes.
		/// </summary>
		public class SheetReward_list : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetReward_list(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Column-less rows; only the array and the counts are reset.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 43986 with records from 43994; box, distance_percent, reward and value are four
		/// Int32s, 16 bytes per record.
		/// </summary>
		public class SheetParameter_Smallchest : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetParameter_Smallchest(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].box = reader.ReadInt32();						    
						_propertyDetail[i].distance_percent = reader.ReadInt32();						    
						_propertyDetail[i].reward = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the base call re-arms the header read at 43986.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int box {get; set;}				
				public int distance_percent {get; set;}				
				public int reward {get; set;}				
				public int value {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups five tracking sheets at 44106 to 44354; three of them are header-only and expose only
    /// a row count.
    /// </summary>
    public class FileSkyDance_Track : ClassFile
    {
		public SheetFirebase_log _SheetFirebase_log;
		public SheetInit _SheetInit;
		public SheetTutorial _SheetTutorial;
		public SheetCharacter _SheetCharacter;
		public SheetPet _SheetPet;
		
		public FileSkyDance_Track()
		{
			_SheetFirebase_log = new SheetFirebase_log(44106);
			_SheetInit = new SheetInit(44114);
			_SheetTutorial = new SheetTutorial(44228);
			_SheetCharacter = new SheetCharacter(44346);
			_SheetPet = new SheetPet(44354);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetFirebase_log.Load();
		    _SheetInit.Load();
		    _SheetTutorial.Load();
		    _SheetCharacter.Load();
		    _SheetPet.Load();
	    }

		public override void UnLoad()
		{
			_SheetFirebase_log.UnLoad();
			_SheetInit.UnLoad();
			_SheetTutorial.UnLoad();
			_SheetCharacter.UnLoad();
			_SheetPet.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Header-only sheet at 44106: the rows have no columns, so only the header's counts are
		/// consumed.
		/// </summary>
		public class SheetFirebase_log : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetFirebase_log(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Column-less rows; dropping the array is the whole clean-up.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 44114 with records from 44122: Int32 num followed by a state string; a state
		/// "start" gives 4+2+5 = 11 bytes.
		/// </summary>
		public class SheetInit : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetInit(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].num = reader.ReadInt32();						    
						_propertyDetail[i].state = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears state on each row; num goes with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].state = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int num {get; set;}				
				public String state {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same num/state layout as SheetInit, read from 44228 with records from 44236.
		/// </summary>
		public class SheetTutorial : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTutorial(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].num = reader.ReadInt32();						    
						_propertyDetail[i].state = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears state on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].state = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int num {get; set;}				
				public String state {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 44346, distinct from the same-named sheets in the character and
		/// weekly-sale groups.
		/// </summary>
		public class SheetCharacter : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetCharacter(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Column-less rows; only the array and counts are reset.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Header-only sheet at 44354; it keeps only the record count from its header.
		/// </summary>
		public class SheetPet : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPet(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Column-less rows; the base call re-arms the header read at 44354.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups eleven single-column text sheets at offsets 44362 to 45468; each row holds one
    /// length-prefixed string.
    /// </summary>
    public class FileSkyDance_About : ClassFile
    {
		public SheetProducer _SheetProducer;
		public SheetDesigners _SheetDesigners;
		public SheetLead_3d_Artist _SheetLead_3d_Artist;
		public SheetArtists _SheetArtists;
		public SheetProgrammers _SheetProgrammers;
		public SheetMusician _SheetMusician;
		public SheetStory_Writer _SheetStory_Writer;
		public SheetTester _SheetTester;
		public SheetOperator _SheetOperator;
		public SheetSpecial_Thank _SheetSpecial_Thank;
		public SheetPosition _SheetPosition;
		
		/// <summary>
		/// Each of these offsets is read on its own; none is computed from another, so correcting
		/// one leaves the others alone.
		/// </summary>
		public FileSkyDance_About()
		{
			_SheetProducer = new SheetProducer(44362);
			_SheetDesigners = new SheetDesigners(44379);
			_SheetLead_3d_Artist = new SheetLead_3d_Artist(44424);
			_SheetArtists = new SheetArtists(44447);
			_SheetProgrammers = new SheetProgrammers(44492);
			_SheetMusician = new SheetMusician(44546);
			_SheetStory_Writer = new SheetStory_Writer(44566);
			_SheetTester = new SheetTester(44595);
			_SheetOperator = new SheetOperator(44617);
			_SheetSpecial_Thank = new SheetSpecial_Thank(44671);
			_SheetPosition = new SheetPosition(45468);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetProducer.Load();
		    _SheetDesigners.Load();
		    _SheetLead_3d_Artist.Load();
		    _SheetArtists.Load();
		    _SheetProgrammers.Load();
		    _SheetMusician.Load();
		    _SheetStory_Writer.Load();
		    _SheetTester.Load();
		    _SheetOperator.Load();
		    _SheetSpecial_Thank.Load();
		    _SheetPosition.Load();
	    }

		public override void UnLoad()
		{
			_SheetProducer.UnLoad();
			_SheetDesigners.UnLoad();
			_SheetLead_3d_Artist.UnLoad();
			_SheetArtists.UnLoad();
			_SheetProgrammers.UnLoad();
			_SheetMusician.UnLoad();
			_SheetStory_Writer.UnLoad();
			_SheetTester.UnLoad();
			_SheetOperator.UnLoad();
			_SheetSpecial_Thank.UnLoad();
			_SheetPosition.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 44362 with records from 44370; each record is one string, so a 12-character
		/// ASCII entry takes 14 bytes.
		/// </summary>
		public class SheetProducer : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetProducer(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].producer = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the single string per row, then drops the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].producer = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String producer {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44379 with records from 44387.
		/// </summary>
		public class SheetDesigners : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDesigners(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].designers = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears designers on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].designers = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String designers {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44424 with records from 44432.
		/// </summary>
		public class SheetLead_3d_Artist : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetLead_3d_Artist(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].lead_3d_artist = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the single string column per row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].lead_3d_artist = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String lead_3d_artist {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44447 with records from 44455.
		/// </summary>
		public class SheetArtists : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetArtists(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].artists = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears artists on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].artists = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String artists {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44492 with records from 44500.
		/// </summary>
		public class SheetProgrammers : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetProgrammers(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].programmers = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears programmers on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].programmers = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String programmers {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44546 with records from 44554.
		/// </summary>
		public class SheetMusician : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetMusician(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].musician = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears musician on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].musician = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String musician {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44566 with records from 44574.
		/// </summary>
		public class SheetStory_Writer : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetStory_Writer(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].story_writer = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears story_writer on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].story_writer = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String story_writer {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44595 with records from 44603.
		/// </summary>
		public class SheetTester : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetTester(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].tester = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears tester on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].tester = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String tester {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44617 with records from 44625; the column property is named
		/// operators.
		/// </summary>
		public class SheetOperator : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetOperator(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].operators = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears operators on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].operators = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String operators {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 44671 with records from 44679.
		/// </summary>
		public class SheetSpecial_Thank : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetSpecial_Thank(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].special_thanks_to = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears special_thanks_to on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].special_thanks_to = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String special_thanks_to {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 45468 with records from 45476.
		/// </summary>
		public class SheetPosition : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetPosition(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].position = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears position on each row, then the base zeroes the counts.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].position = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String position {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups an offer parameter sheet at 45596 and an offer reward sheet at 45634.
    /// </summary>
    public class FileSkyDance_SpecialOffer : ClassFile
    {
		public Sheetparam _Sheetparam;
		public Sheetreward _Sheetreward;
		
		public FileSkyDance_SpecialOffer()
		{
			_Sheetparam = new Sheetparam(45596);
			_Sheetreward = new Sheetreward(45634);
		}

	    public override void Load()
	    {
	        base.Load();
		    _Sheetparam.Load();
		    _Sheetreward.Load();
	    }

		public override void UnLoad()
		{
			_Sheetparam.UnLoad();
			_Sheetreward.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 45596 with records from 45604: three Int32s (time_active, session_pop_up,
		/// pop_up_max_time) then apple_id and google_id strings; 10-character ids give 12+12+12 =
		/// 36 bytes.
		/// </summary>
		public class Sheetparam : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetparam(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].time_active = reader.ReadInt32();						    
						_propertyDetail[i].session_pop_up = reader.ReadInt32();						    
						_propertyDetail[i].pop_up_max_time = reader.ReadInt32();						    
						_propertyDetail[i].apple_id = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].google_id = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the two id strings; the three ints go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].apple_id = null;
						_propertyDetail[i].google_id = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int time_active {get; set;}				
				public int session_pop_up {get; set;}				
				public int pop_up_max_time {get; set;}				
				public String apple_id {get; set;}				
				public String google_id {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 45634 with records from 45642; coin, star and slo_mo are three Int32s, 12 bytes
		/// per record.
		/// </summary>
		public class Sheetreward : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetreward(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].coin = reader.ReadInt32();						    
						_propertyDetail[i].star = reader.ReadInt32();						    
						_propertyDetail[i].slo_mo = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int coin {get; set;}				
				public int star {get; set;}				
				public int slo_mo {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Holds a single friend sheet at offset 45654.
    /// </summary>
    public class FileSkyDance_Friends : ClassFile
    {
		public Sheetfriend _Sheetfriend;
		
		public FileSkyDance_Friends()
		{
			_Sheetfriend = new Sheetfriend(45654);
		}

	    public override void Load()
	    {
	        base.Load();
		    _Sheetfriend.Load();
	    }

		public override void UnLoad()
		{
			_Sheetfriend.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 45654 with records from 45662: Int32 num, name string, Int32 min, Int32 max;
		/// min and max are read as stored, with no check that min does not exceed max.
		/// </summary>
		public class Sheetfriend : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetfriend(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].num = reader.ReadInt32();						    
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].min = reader.ReadInt32();						    
						_propertyDetail[i].max = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears name on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int num {get; set;}				
				public String name {get; set;}				
				public int min {get; set;}				
				public int max {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups a per-day reward sheet at 46587 and a reward-type text sheet at 47043.
    /// </summary>
    public class FileSkyDance_30DayReward : ClassFile
    {
		public SheetDay _SheetDay;
		public SheetType _SheetType;
		
		public FileSkyDance_30DayReward()
		{
			_SheetDay = new SheetDay(46587);
			_SheetType = new SheetType(47043);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetDay.Load();
		    _SheetType.Load();
	    }

		public override void UnLoad()
		{
			_SheetDay.UnLoad();
			_SheetType.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 46587 with records from 46595; day, type, value and shard are four Int32s, 16
		/// bytes, so record k starts at 46595 + 16k, for example record 3 at 46643.
		/// </summary>
		public class SheetDay : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDay(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].day = reader.ReadInt32();						    
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].shard = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the empty loop leaves only the array drop.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int day {get; set;}				
				public int type {get; set;}				
				public int value {get; set;}				
				public int shard {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 47043 with records from 47051: Int32 type then a desc string; a desc "Coins"
		/// gives 4+2+5 = 11 bytes.
		/// </summary>
		public class SheetType : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetType(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].type = reader.ReadInt32();						    
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears desc on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int type {get; set;}				
				public String desc {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Holds a single access-tier sheet at offset 47116.
    /// </summary>
    public class FileSkyDance_VIPAccess : ClassFile
    {
		public SheetVIP1 _SheetVIP1;
		
		public FileSkyDance_VIPAccess()
		{
			_SheetVIP1 = new SheetVIP1(47116);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetVIP1.Load();
	    }

		public override void UnLoad()
		{
			_SheetVIP1.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 47116 with records from 47124; total_coin, total_star, multiply and
		/// days_of_access are four Int32s, 16 bytes. multiply is an Int32, so it cannot hold a
		/// fractional factor.
		/// </summary>
		public class SheetVIP1 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetVIP1(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].total_coin = reader.ReadInt32();						    
						_propertyDetail[i].total_star = reader.ReadInt32();						    
						_propertyDetail[i].multiply = reader.ReadInt32();						    
						_propertyDetail[i].days_of_access = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int total_coin {get; set;}				
				public int total_star {get; set;}				
				public int multiply {get; set;}				
				public int days_of_access {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Holds a single world sheet at offset 47140.
    /// </summary>
    public class FileSkyDance_World : ClassFile
    {
		public SheetWorld _SheetWorld;
		
		public FileSkyDance_World()
		{
			_SheetWorld = new SheetWorld(47140);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetWorld.Load();
	    }

		public override void UnLoad()
		{
			_SheetWorld.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 47140 with records from 47148: Int32 num, world string, Area_to_unlock string,
		/// Int32 star; names "Sky" and "Ice" give 4+5+5+4 = 18 bytes.
		/// </summary>
		public class SheetWorld : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetWorld(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].num = reader.ReadInt32();						    
						_propertyDetail[i].world = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Area_to_unlock = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].star = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears world and Area_to_unlock; num and star go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].world = null;
						_propertyDetail[i].Area_to_unlock = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int num {get; set;}				
				public String world {get; set;}				
				public String Area_to_unlock {get; set;}				
				public int star {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups seven in-game chest sheets at offsets 47231 to 47565: a parameter, spawn tables,
    /// reward names and three chest reward tables.
    /// </summary>
    public class FileSkyDance_ChestInGame : ClassFile
    {
		public Sheetparam _Sheetparam;
		public Sheetfeet_spawn _Sheetfeet_spawn;
		public Sheetspawn_list _Sheetspawn_list;
		public Sheetreward_list _Sheetreward_list;
		public Sheetchest_0 _Sheetchest_0;
		public Sheetchest_1 _Sheetchest_1;
		public Sheetchest_2 _Sheetchest_2;
		
		public FileSkyDance_ChestInGame()
		{
			_Sheetparam = new Sheetparam(47231);
			_Sheetfeet_spawn = new Sheetfeet_spawn(47243);
			_Sheetspawn_list = new Sheetspawn_list(47307);
			_Sheetreward_list = new Sheetreward_list(47339);
			_Sheetchest_0 = new Sheetchest_0(47441);
			_Sheetchest_1 = new Sheetchest_1(47509);
			_Sheetchest_2 = new Sheetchest_2(47565);
		}

	    public override void Load()
	    {
	        base.Load();
		    _Sheetparam.Load();
		    _Sheetfeet_spawn.Load();
		    _Sheetspawn_list.Load();
		    _Sheetreward_list.Load();
		    _Sheetchest_0.Load();
		    _Sheetchest_1.Load();
		    _Sheetchest_2.Load();
	    }

		public override void UnLoad()
		{
			_Sheetparam.UnLoad();
			_Sheetfeet_spawn.UnLoad();
			_Sheetspawn_list.UnLoad();
			_Sheetreward_list.UnLoad();
			_Sheetchest_0.UnLoad();
			_Sheetchest_1.UnLoad();
			_Sheetchest_2.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 47231 with records from 47239; one Int32 per record. It has a different layout
		/// from the same-named Sheetparam in the special-offer group.
		/// </summary>
		public class Sheetparam : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetparam(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].play_time_to_spawn_chest = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; only the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int play_time_to_spawn_chest {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 47243 with records from 47251; day and seg are two Int32s, 8 bytes, so record k
		/// starts at 47251 + 8k.
		/// </summary>
		public class Sheetfeet_spawn : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetfeet_spawn(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].day = reader.ReadInt32();						    
						_propertyDetail[i].seg = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int day {get; set;}				
				public int seg {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 47307 with records from 47315; number and chest_id are two Int32s, 8 bytes per
		/// record.
		/// </summary>
		public class Sheetspawn_list : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetspawn_list(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].number = reader.ReadInt32();						    
						_propertyDetail[i].chest_id = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the loop body stays empty.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int number {get; set;}				
				public int chest_id {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 47339 with records from 47347: Int32 id then a desc string.
		/// </summary>
		public class Sheetreward_list : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetreward_list(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].id = reader.ReadInt32();						    
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears desc on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].desc = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int id {get; set;}				
				public String desc {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 47441 with records from 47449; reward_id, value and percent are three Int32s,
		/// 12 bytes. percent is an integer here, not a float as in the reward sheets of other
		/// groups.
		/// </summary>
		public class Sheetchest_0 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetchest_0(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].reward_id = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; nothing needs clearing.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int reward_id {get; set;}				
				public int value {get; set;}				
				public int percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same reward_id/value/percent layout, read from 47509 with records from 47517.
		/// </summary>
		public class Sheetchest_1 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetchest_1(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].reward_id = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; the base call re-arms the header read at 47509.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int reward_id {get; set;}				
				public int value {get; set;}				
				public int percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Same three-Int32 layout, read from 47565 with records from 47573, so record 2 starts at
		/// 47597.
		/// </summary>
		public class Sheetchest_2 : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public Sheetchest_2(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].reward_id = reader.ReadInt32();						    
						_propertyDetail[i].value = reader.ReadInt32();						    
						_propertyDetail[i].percent = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Int-only rows; only the array is dropped.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int reward_id {get; set;}				
				public int value {get; set;}				
				public int percent {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups five promotion sheets at offsets 47633 to 50978: pack definitions, pack contents,
    /// item texts and two pack-order lists.
    /// </summary>
    public class FilePromotion : ClassFile
    {
		public SheetGeneral _SheetGeneral;
		public SheetDetail_item _SheetDetail_item;
		public SheetItem_list _SheetItem_list;
		public SheetDaily_Flow _SheetDaily_Flow;
		public SheetRetention_Flow _SheetRetention_Flow;
		
		public FilePromotion()
		{
			_SheetGeneral = new SheetGeneral(47633);
			_SheetDetail_item = new SheetDetail_item(48953);
			_SheetItem_list = new SheetItem_list(50208);
			_SheetDaily_Flow = new SheetDaily_Flow(50793);
			_SheetRetention_Flow = new SheetRetention_Flow(50978);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetGeneral.Load();
		    _SheetDetail_item.Load();
		    _SheetItem_list.Load();
		    _SheetDaily_Flow.Load();
		    _SheetRetention_Flow.Load();
	    }

		public override void UnLoad()
		{
			_SheetGeneral.UnLoad();
			_SheetDetail_item.UnLoad();
			_SheetItem_list.UnLoad();
			_SheetDaily_Flow.UnLoad();
			_SheetRetention_Flow.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 47633 with records from 47641: name string, Int32 Duration, Store_ID, Apple_ID,
		/// Google_ID, Price and Worth strings, then Int32 Off. Price and Worth stay as text exactly
		/// as stored.
		/// </summary>
		public class SheetGeneral : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetGeneral(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						// Duration sits between two strings, so its position depends on the length
						// of name.
						_propertyDetail[i].Duration = reader.ReadInt32();						    
						_propertyDetail[i].Store_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Apple_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Google_ID = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Price = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Worth = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Off = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears the six string columns; Duration and Off are value types.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;
						_propertyDetail[i].Store_ID = null;
						_propertyDetail[i].Apple_ID = null;
						_propertyDetail[i].Google_ID = null;
						_propertyDetail[i].Price = null;
						_propertyDetail[i].Worth = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public int Duration {get; set;}				
				public String Store_ID {get; set;}				
				public String Apple_ID {get; set;}				
				public String Google_ID {get; set;}				
				public String Price {get; set;}				
				public String Worth {get; set;}				
				public int Off {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 48953 with records from 48961: a name string then sixteen Int32s (three main
		/// item/value pairs and five bonus/value pairs); a name "Pack" gives 6+64 = 70 bytes.
		/// </summary>
		public class SheetDetail_item : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDetail_item(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].name = new String(reader.ReadChars(reader.ReadInt16()));
						// The reads alternate item id then its value; keeping this pairing is what
						// matches each id to its amount.
						_propertyDetail[i].main_Item_1 = reader.ReadInt32();						    
						_propertyDetail[i].m_value_1 = reader.ReadInt32();						    
						_propertyDetail[i].main_Item_2 = reader.ReadInt32();						    
						_propertyDetail[i].m_value_2 = reader.ReadInt32();						    
						_propertyDetail[i].main_Item_3 = reader.ReadInt32();						    
						_propertyDetail[i].m_value_3 = reader.ReadInt32();						    
						_propertyDetail[i].bonus_1 = reader.ReadInt32();						    
						_propertyDetail[i].b_value_1 = reader.ReadInt32();						    
						_propertyDetail[i].bonus_2 = reader.ReadInt32();						    
						_propertyDetail[i].b_value_2 = reader.ReadInt32();						    
						_propertyDetail[i].bonus_3 = reader.ReadInt32();						    
						_propertyDetail[i].b_value_3 = reader.ReadInt32();						    
						_propertyDetail[i].bonus_4 = reader.ReadInt32();						    
						_propertyDetail[i].b_value_4 = reader.ReadInt32();						    
						_propertyDetail[i].bonus_5 = reader.ReadInt32();						    
						_propertyDetail[i].b_value_5 = reader.ReadInt32();					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Only name needs clearing; the sixteen int columns go with the array.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].name = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String name {get; set;}				
				public int main_Item_1 {get; set;}				
				public int m_value_1 {get; set;}				
				public int main_Item_2 {get; set;}				
				public int m_value_2 {get; set;}				
				public int main_Item_3 {get; set;}				
				public int m_value_3 {get; set;}				
				public int bonus_1 {get; set;}				
				public int b_value_1 {get; set;}				
				public int bonus_2 {get; set;}				
				public int b_value_2 {get; set;}				
				public int bonus_3 {get; set;}				
				public int b_value_3 {get; set;}				
				public int bonus_4 {get; set;}				
				public int b_value_4 {get; set;}				
				public int bonus_5 {get; set;}				
				public int b_value_5 {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 50208 with records from 50216: Int32 id, desc string, Uses string.
		/// </summary>
		public class SheetItem_list : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetItem_list(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].id = reader.ReadInt32();						    
						_propertyDetail[i].desc = new String(reader.ReadChars(reader.ReadInt16()));
						_propertyDetail[i].Uses = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears desc and Uses on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].desc = null;
						_propertyDetail[i].Uses = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public int id {get; set;}				
				public String desc {get; set;}				
				public String Uses {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 50793 with records from 50801; each record is one Pack string.
		/// </summary>
		public class SheetDaily_Flow : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetDaily_Flow(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Pack = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Pack on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Pack = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Pack {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// Block at 50978 with records from 50986; one Pack string per record, the same layout as
		/// the daily flow sheet.
		/// </summary>
		public class SheetRetention_Flow : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetRetention_Flow(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Pack = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Pack on each row, then the base zeroes the counts.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Pack = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Pack {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

    /// <summary>
    /// Groups four single-column message sheets at 51061, 51147, 51219 and 51292, each row holding
    /// one Text string.
    /// </summary>
    public class FileDieMessage : ClassFile
    {
		public SheetHit_Rock _SheetHit_Rock;
		public SheetMiss_platform _SheetMiss_platform;
		public SheetAbout_to_reach_highscore _SheetAbout_to_reach_highscore;
		public SheetBreak_highscore _SheetBreak_highscore;
		
		public FileDieMessage()
		{
			_SheetHit_Rock = new SheetHit_Rock(51061);
			_SheetMiss_platform = new SheetMiss_platform(51147);
			_SheetAbout_to_reach_highscore = new SheetAbout_to_reach_highscore(51219);
			_SheetBreak_highscore = new SheetBreak_highscore(51292);
		}

	    public override void Load()
	    {
	        base.Load();
		    _SheetHit_Rock.Load();
		    _SheetMiss_platform.Load();
		    _SheetAbout_to_reach_highscore.Load();
		    _SheetBreak_highscore.Load();
	    }

		public override void UnLoad()
		{
			_SheetHit_Rock.UnLoad();
			_SheetMiss_platform.UnLoad();
			_SheetAbout_to_reach_highscore.UnLoad();
			_SheetBreak_highscore.UnLoad();
			base.UnLoad();
		}

		/// <summary>
		/// Block at 51061 with records from 51069; each record is one Text string, so a
		/// 15-character ASCII message takes 17 bytes.
		/// </summary>
		public class SheetHit_Rock : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetHit_Rock(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Text on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 51147 with records from 51155.
		/// </summary>
		public class SheetMiss_platform : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetMiss_platform(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Text on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 51219 with records from 51227.
		/// </summary>
		public class SheetAbout_to_reach_highscore : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetAbout_to_reach_highscore(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Text on each row.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}

		/// <summary>
		/// One-string block at 51292 with records from 51300; in this loader it is the block with
		/// the highest offset.
		/// </summary>
		public class SheetBreak_highscore : ClassSheet
        {
			public PropertyDetail[] _propertyDetail;
			
			public SheetBreak_highscore(int beginByte) : base(beginByte)
            {                
            }
	        
	        public override void Load()
	        {
	            base.Load();
	            
	            if (totalData > 0)
	            {
					//detail
                    _propertyDetail = new PropertyDetail[totalData];
                    for (int i = 0; i < _propertyDetail.Length; i++)
                    {
						_propertyDetail[i] = new PropertyDetail();
						_propertyDetail[i].Text = new String(reader.ReadChars(reader.ReadInt16()));					    
				    }
				    
				    reader.Close();
				}
	        }

	        /// <summary>
	        /// Clears Text on each row, then the base zeroes the counts so the next Load rereads
	        /// the header at 51292.
	        /// </summary>
	        public override void UnLoad()
	        {
				for (int i = 0; i < _propertyDetail.Length; i++)
				{
						_propertyDetail[i].Text = null;			
				}
				_propertyDetail = null;
				
	            base.UnLoad();
	        }
	        
			public class PropertyDetail : ClassProperty
	        {	
				public String Text {get; set;}				
				public PropertyDetail()
		        {
		        }
	        }
		}
	}	

}
