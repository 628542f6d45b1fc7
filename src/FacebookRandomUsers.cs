/*
 * Holds fixed tables for generated players: 64 rows of name and country, a 100-row table of four
 * rising scores per row, a row count and an Inspector-set flag array. Other code reaches them
 * through the static Instance, which Awake fills, so reads made before this component's Awake see
 * null. Unity does not serialize multidimensional arrays, so both tables always come from their
 * initializers, while the count and the flag array can be changed in the Inspector.
 */
using UnityEngine;

#region Random Users
#region FacebookRandomUsers
/// <summary>
/// Pure data holder: Awake is its only method, and no code in this class writes to the tables after
/// they are built.
/// </summary>
public class FacebookRandomUsers : MonoBehaviour
{
    #region data

    /// <summary>
    /// Each row is {name, country}, read as [i,0] and [i,1], and GetLength(0) is 64. Countries
    /// repeat across rows, so the country column is not a key. The array is public but not
    /// serialized, so it can only be edited here in code.
    /// </summary>
    public string[,] _facebookNames = { { "Torvin Maelis","Denmark" }, {"Ravel Ostrand","Germany"}, {"Milena Vortusa","Uruguay"}, {"Corvin Haldeen","Netherlands"}, 
		{"Selvara Tomkirin","Australia"}, {"Jarek Vallom","South Africa"}, {"Orvo Kettunmaa","Greenland"}, {"Bastien Corrow","Portugal"}, {"Kasper Lindqvel","Sweden"}, 
		{"Hiroka Senbaru","United Kingdom"}, {"Robin Threll","Norway"}, {"Lorette Vasquel","Brazil"}, {"Mei-Lan Qorin","United Kingdom"}, 
		{"Ilonka Varesh","Czech Republic"}, {"Tuuli Karvomaa","Poland"}, {"Lucia Ferrandel","Norway"}, {"Halvor Brennik","Italy"}, {"Nadira Solen","Brazil"}, 
		{"Karim Delmon","New Zealand"}, {"Aputsiaq Norvang","Italy"}, {"Inga Holmvik","Portugal"}, {"Freya Dalstrom","Iceland"}, {"Zora Melnik","Sweden"}, 
		{"Tyler Brannock","United States"}, {"Mateo Skarlin","Uruguay"}, {"Elin Vastberg","Greenland"}, {"Dalton Fairbrook","Germany"}, {"Gunnar Eyvindsson","Denmark"}, 
		{"Thorgrim Hallvardsson","Slovenia"}, {"Marina Koltsova","France"}, {"Yasmin Corlett","Netherlands"}, {"Victor Almendra","Switzerland"}, {"Wei Tanlo","Germany"}, 
		{"Aino Pelkora","Greenland"}, {"Sigrun Vatne","Portugal"}, {"Amira Belkadi","Denmark"}, {"Torbjorn Lyseng","Switzerland"}, {"Egil Marstrand","Slovenia"}, 
		{"Marieke Vloedhof","Switzerland"}, {"Dietmar Hollenfeld","Greenland"}, {"Kai Lorwen","France"}, {"Chibuzo Okarafor","United Kingdom"}, {"Nives Bortolan","Slovenia"}, 
		{"Obinna Ezeaku","Finland"}, {"Harriet Pellow","United Kingdom"}, {"Jarmila Kovarikova","Denmark"}, {"Lin Haozhe","Hungary"}, {"Tam Dovan","Estonia"}, 
		{"Esteban Quiroval","Germany"}, {"Renzo Castellari","Estonia"}, {"Linh Tranmo","Austria"}, {"Solveig Brattli","Iceland"}, {"Beatriz Carvoso","Iceland"}, 
		{"Tamsin Oakhurst","Czech Republic"}, {"Declan Morvaine","Finland"}, {"Jolanta Wrobek","Tunisia"}, {"Tarik Menzoul","Portugal"}, {"Rosalind Ashcombe","Spain"}, 
		{"Fergus Tallant","Italy"}, {"Radka Zemanova","Czech Republic"}, {"Giulia Marvesi","Hungary"}, {"Oksana Tereshkina","Norway"}, {"Ruslan Bekhoev","Poland"}, 
		{"Joris Vantveld","Netherlands"}};
	
	/// <summary>
	/// 100 rows by 4 columns. Every row rises from column 0 to column 3, and each column is a
	/// rounded straight-line blend of row 0 and row 99: column 0 runs from 3800 to 11400 in steps
	/// of 7600/99 ≈ 76.8, giving 3877 in row 1, and column 3 runs from 4180 to 25080 in steps of
	/// about 211.1, giving 4391. Column by column, the last row is the first row times 3, 4, 5 and
	/// 6.
	/// </summary>
	public int[,] _facebookScoreRanges = { {3800 , 3838 , 3990 , 4180},  
													       {3877 , 3954 , 4151 , 4391},  
													       {3954 , 4071 , 4312 , 4602},  
													       {4030 , 4187 , 4474 , 4813},  
													       {4107 , 4303 , 4635 , 5024},  
													       {4184 , 4420 , 4796 , 5236},  
													       {4261 , 4536 , 4957 , 5447},  
													       {4337 , 4652 , 5118 , 5658},  
													       {4414 , 4768 , 5280 , 5869},  
													       {4491 , 4885 , 5441 , 6080},  
													       {4568 , 5001 , 5602 , 6291},  
													       {4644 , 5117 , 5763 , 6502},  
													       {4721 , 5234 , 5925 , 6713},  
													       {4798 , 5350 , 6086 , 6924},  
													       {4875 , 5466 , 6247 , 7136},  
													       {4952 , 5583 , 6408 , 7347},  
													       {5028 , 5699 , 6569 , 7558},  
													       {5105 , 5815 , 6731 , 7769},  
													       {5182 , 5931 , 6892 , 7980},  
													       {5259 , 6048 , 7053 , 8191},  
													       {5335 , 6164 , 7214 , 8402},  
													       {5412 , 6280 , 7375 , 8613},  
													       {5489 , 6397 , 7537 , 8824},  
													       {5566 , 6513 , 7698 , 9036},  
													       {5642 , 6629 , 7859 , 9247},  
													       {5719 , 6746 , 8020 , 9458},  
													       {5796 , 6862 , 8182 , 9669},  
													       {5873 , 6978 , 8343 , 9880},  
													       {5949 , 7094 , 8504 , 10091},  
													       {6026 , 7211 , 8665 , 10302},  
													       {6103 , 7327 , 8826 , 10513},  
													       {6180 , 7443 , 8988 , 10724},  
													       {6257 , 7560 , 9149 , 10936},  
													       {6333 , 7676 , 9310 , 11147},  
													       {6410 , 7792 , 9471 , 11358},  
													       {6487 , 7909 , 9632 , 11569},  
													       {6564 , 8025 , 9794 , 11780},  
													       {6640 , 8141 , 9955 , 11991},  
													       {6717 , 8258 , 10116 , 12202},  
													       {6794 , 8374 , 10277 , 12413},  
													       {6871 , 8490 , 10438 , 12624},  
													       {6947 , 8606 , 10600 , 12836},  
													       {7024 , 8723 , 10761 , 13047},  
													       {7101 , 8839 , 10922 , 13258},  
													       {7178 , 8955 , 11083 , 13469},  
													       {7255 , 9072 , 11245 , 13680},  
													       {7331 , 9188 , 11406 , 13891},  
													       {7408 , 9304 , 11567 , 14102},  
													       {7485 , 9421 , 11728 , 14313},  
													       {7562 , 9537 , 11889 , 14524},  
													       {7638 , 9653 , 12051 , 14736},  
													       {7715 , 9769 , 12212 , 14947},  
													       {7792 , 9886 , 12373 , 15158},  
													       {7869 , 10002 , 12534 , 15369},  
													       {7945 , 10118 , 12695 , 15580},  
													       {8022 , 10235 , 12857 , 15791},  
													       {8099 , 10351 , 13018 , 16002},  
													       {8176 , 10467 , 13179 , 16213},  
													       {8253 , 10584 , 13340 , 16424},  
													       {8329 , 10700 , 13502 , 16636},  
													       {8406 , 10816 , 13663 , 16847},  
													       {8483 , 10932 , 13824 , 17058},  
													       {8560 , 11049 , 13985 , 17269},  
													       {8636 , 11165 , 14146 , 17480},  
													       {8713 , 11281 , 14308 , 17691},  
													       {8790 , 11398 , 14469 , 17902},  
													       {8867 , 11514 , 14630 , 18113},  
													       {8943 , 11630 , 14791 , 18324},  
													       {9020 , 11747 , 14952 , 18536},  
													       {9097 , 11863 , 15114 , 18747},  
													       {9174 , 11979 , 15275 , 18958},  
													       {9251 , 12096 , 15436 , 19169},  
													       {9327 , 12212 , 15597 , 19380},  
													       {9404 , 12328 , 15758 , 19591},  
													       {9481 , 12444 , 15920 , 19802},  
													       {9558 , 12561 , 16081 , 20013},  
													       {9634 , 12677 , 16242 , 20224},  
													       {9711 , 12793 , 16403 , 20436},  
													       {9788 , 12910 , 16565 , 20647},  
													       {9865 , 13026 , 16726 , 20858},  
													       {9941 , 13142 , 16887 , 21069},  
													       {10018 , 13259 , 17048 , 21280},  
													       {10095 , 13375 , 17209 , 21491},  
													       {10172 , 13491 , 17371 , 21702},  
													       {10248 , 13607 , 17532 , 21913},  
													       {10325 , 13724 , 17693 , 22124},  
													       {10402 , 13840 , 17854 , 22336},  
													       {10479 , 13956 , 18015 , 22547},  
													       {10556 , 14073 , 18177 , 22758},  
													       {10632 , 14189 , 18338 , 22969},  
													       {10709 , 14305 , 18499 , 23180},  
													       {10786 , 14422 , 18660 , 23391},  
													       {10863 , 14538 , 18822 , 23602},  
													       {10939 , 14654 , 18983 , 23813},  
													       {11016 , 14770 , 19144 , 24024},  
													       {11093 , 14887 , 19305 , 24236},  
													       {11170 , 15003 , 19466 , 24447},  
													       {11246 , 15119 , 19628 , 24658},  
													       {11323 , 15236 , 19789 , 24869},  
													       {11400 , 15352 , 19950 , 25080} };
	
	/// <summary>
	/// Equals the 64 rows of _facebookNames, but the two are not linked. Because this field is
	/// serialized, a value saved in the Inspector overrides the 64 here, so a change to either
	/// needs a matching change to the other.
	/// </summary>
	public int _facebookNamesNum = 64;

	#endregion
	
	#region singleton implentation
	/// <summary>
	/// Holds the last instance whose Awake ran. It stays null until then, and nothing here clears
	/// it when that instance is destroyed.
	/// </summary>
	private static FacebookRandomUsers _instance;

	public static FacebookRandomUsers Instance  
	{  
		get 
		{
			return _instance;
		}
	}
	#endregion

    #region members
    /// <summary>
    /// Filled in the Inspector; this class only holds it for callers that reach it through
    /// Instance.
    /// </summary>
    public FacebookFlags[] _facebookFlags;
    #endregion
    
    #region methods

    void Awake()
    {
        // No check for an existing instance: with two of these in a scene the later Awake wins,
        // and Unity does not fix the Awake order between objects.
        _instance = this;
    }
    #endregion
}
#endregion
#endregion
