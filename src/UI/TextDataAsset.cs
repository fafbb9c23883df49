using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// Dialogue data: scenes of lines keyed by level tag and call tag, and the portrait sets of the
	/// characters. Read on first use from the tab-separated file Resources/(path) beside the program.
	/// A line row is: level, call tag, charatag, charaname, facetag, point, sendspeed, colour code,
	/// text ("\n" is a line break); rows of one level and tag in order make a scene. A portrait row
	/// is: "@chara", charatag, body sprite, then facetag=sprite for each face.
	/// </summary>
	public class TextDataAsset : ScriptableObject
	{
		[SerializeField]
		string path = "TextData.tsv";

		Dictionary<string, TextData> texts = null;
		Dictionary<string, CharaData> charas = null;

		/// <summary>
		/// Hook run at the start or end of a scene or line; either part may be null.
		/// </summary>
		public class EventObj
		{
			public Action action;
			public Func<IEnumerator> ienumerator;
		}

		public class Options
		{
			public string colorcode;
			public bool IsColorCode => !string.IsNullOrEmpty(colorcode);
		}

		public class DataObj
		{
			public string text;
			public string charatag;
			public string charaname;
			public string facetag;
			public string point;
			public float sendspeed;
			public Options options = new Options();
			public EventObj start = new EventObj();
			public EventObj end = new EventObj();
		}

		public class TextData
		{
			public List<DataObj> dataobjs = new List<DataObj>();
			public EventObj start = new EventObj();
			public EventObj end = new EventObj();
		}

		public class CharaData
		{
			public Sprite chara;
			public Dictionary<string, Sprite> faces = new Dictionary<string, Sprite>();

			public Sprite GetFaceSprite(string facetag)
			{
				Sprite face;
				return faces.TryGetValue(facetag, out face) ? face : null;
			}
		}

		/// <summary>
		/// The scene for this level and call tag, or null when there is none.
		/// </summary>
		public TextData GetTextData(string leveltag, string calltag)
		{
			Load();
			TextData textdata;
			return texts.TryGetValue(leveltag + "\t" + calltag, out textdata) ? textdata : null;
		}

		public CharaData GetCharaData(string charatag)
		{
			Load();
			CharaData charadata;
			return charas.TryGetValue(charatag, out charadata) ? charadata : null;
		}

		void Load()
		{
			if (texts != null) return;
			texts = new Dictionary<string, TextData>();
			charas = new Dictionary<string, CharaData>();

			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path)))
			{
				if (line.Length == 0 || line[0] == '#') continue;
				string[] cols = line.Split('\t');
				if (cols[0] == "@chara")
				{
					var charadata = new CharaData { chara = NamedSprite(cols[2]) };
					for (int i = 3; i < cols.Length; i++)
					{
						string[] face = cols[i].Split('=');
						charadata.faces[face[0]] = NamedSprite(face[1]);
					}
					charas[cols[1]] = charadata;
					continue;
				}
				string key = cols[0] + "\t" + cols[1];
				TextData textdata;
				if (!texts.TryGetValue(key, out textdata))
				{
					textdata = new TextData();
					texts[key] = textdata;
				}
				textdata.dataobjs.Add(new DataObj
				{
					charatag = cols[2],
					charaname = cols[3],
					facetag = cols[4],
					point = cols[5],
					sendspeed = float.Parse(cols[6], CultureInfo.InvariantCulture),
					options = new Options { colorcode = cols[7] },
					text = cols[8].Replace("\\n", "\n"),
				});
			}
		}

		/// <summary>
		/// Portraits are art; the data names them and each is a sprite of that name.
		/// </summary>
		static Sprite NamedSprite(string name)
		{
			Sprite sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
			sprite.name = name;
			return sprite;
		}
	}
}
