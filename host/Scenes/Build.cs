// What a scene file holds: objects, their components and inspector values. The scene builders
// use these helpers to create the objects and set the serialized fields by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Build
	{
		/// <summary>
		/// Instance fields of any visibility; Field adds DeclaredOnly and walks the base types
		/// itself, so private fields declared on a base class are found too.
		/// </summary>
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A new object under parent (null: a root), active unless said.</summary>
		public static GameObject Obj(string name, GameObject parent = null, bool active = true, string layer = null)
		{
			var g = new GameObject(name);
			if (parent != null) {
				// Passing false keeps the new object's local position at zero, so it starts at the
				// parent's origin.
				g.transform.SetParent(parent.transform, false);
			}
			// An explicit layer wins; otherwise a child takes its parent's layer, which
			// Commands.Tap uses to choose the camera that draws the object.
			if (layer != null) {
				g.layer = LayerMask.NameToLayer(layer);
			} else if (parent != null) {
				g.layer = parent.layer;
			}
			if (!active) {
				g.SetActive(false);
			}
			return g;
		}

		public static T Add<T>(GameObject g, params (string field, object value)[] values) where T : Component
		{
			var c = g.AddComponent<T>();
			foreach (var v in values) {
				// Values are set in the order given, so a later value for the same path replaces
				// an earlier one.
				Set(c, v.field, v.value);
			}
			return c;
		}

		public static T Add<T>(string name, GameObject parent = null, params (string field, object value)[] values) where T : Component
		{
			return Add<T>(Obj(name, parent), values);
		}

		/// <summary>Sets a serialized field (a path like "table.body" reaches nested ones).</summary>
		public static void Set(object target, string path, object value)
		{
			var parts = path.Split('.');
			// Each step but the last is created with its parameterless constructor when null; for
			// "item.keys", a null item field gets a new instance before keys is set on it.
			for (int i = 0; i < parts.Length - 1; i++) {
				var f = Field(target.GetType(), parts[i]);
				var inner = f.GetValue(target);
				if (inner == null) {
					inner = Activator.CreateInstance(f.FieldType);
					f.SetValue(target, inner);
				}
				target = inner;
			}
			var field = Field(target.GetType(), parts[parts.Length - 1]);
			field.SetValue(target, Coerce(value, field.FieldType));
		}

		public static object Get(object target, string path)
		{
			foreach (var part in path.Split('.')) {
				// Nothing is created here, so a null part of the path makes the next GetType
				// throw.
				target = Field(target.GetType(), part).GetValue(target);
			}
			return target;
		}

		static FieldInfo Field(Type type, string name)
		{
			// The search starts at the most derived type, so a field declared there hides a base
			// field of the same name.
			for (var t = type; t != null; t = t.BaseType) {
				var f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
				if (f != null) {
					return f;
				}
			}
			throw new ArgumentException(type.Name + " has no field " + name);
		}

		/// <summary>Turns a plain array into the field's list type (List, ReorderableArray, array).</summary>
		static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) {
				return value;
			}
			// Strings are enumerable but are kept as scalars; for an array field, items are
			// gathered in a List of its element type and then turned into an array with ToArray.
			if (value is IEnumerable items && !(value is string)) {
				var list = Activator.CreateInstance(type.IsArray ? typeof(List<>).MakeGenericType(type.GetElementType()) : type);
				var add = list.GetType().GetMethod("Add");
				var element = add.GetParameters()[0].ParameterType;
				foreach (var item in items) {
					// Each item is coerced to Add's parameter type, so GameObjects in the array
					// become the components the list holds.
					add.Invoke(list, new[] { Coerce(item, element) });
				}
				return type.IsArray ? list.GetType().GetMethod("ToArray").Invoke(list, null) : list;
			}
			if (value is GameObject g && typeof(Component).IsAssignableFrom(type)) {
				return g.GetComponent(type);
			}
			if (value is Component c && type == typeof(GameObject)) {
				return c.gameObject;
			}
			if (type == typeof(Sprite) && value is string s) {
				return Sprite(s);
			}
			if (type.IsEnum && value is string e) {
				return Enum.Parse(type, e);
			}
			// Last resort, for example an int 1 for a float field becomes 1f; a value that is not
			// IConvertible throws.
			return System.Convert.ChangeType(value, type);
		}

		public static Sprite Sprite(string name)
		{
			var sprite = UnityEngine.Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
			// Commands.Look prints sprite names, so the name is the part that counts.
			sprite.name = name;
			return sprite;
		}

		/// <summary>A tappable object: a box collider of that size at that position.</summary>
		public static GameObject Collider(string name, GameObject parent, float x, float y, float w = 1, float h = 1)
		{
			var g = Obj(name, parent);
			g.transform.localPosition = new Vector3(x, y, 0);
			// The collider has no offset, so Tap aims at this transform's position.
			g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			return g;
		}
	}
}
