// Stand-in for Unity's Material and Shader (UnityEngine): named property values, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		internal Renderer owner;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		// an unset colour reads as the usual shader default, white
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }

		public void SetFloat(string propertyName, float value) { }
	}

	// No shader assets exist: Find hands out one shader object per name.
	public class Shader : Object
	{
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				found[name] = s;
			}
			return s;
		}
	}
}
