// Stands in for Easy Save 2 (ES2): values saved under a tag, all kept as JSON in one file
// (ES2.json) under Application.persistentDataPath, so they last from one start to the next.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "ES2.json"); }
	}

	static JsonObject ReadAll()
	{
		return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
	}

	static void WriteAll(JsonObject all)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
		File.WriteAllText(FilePath, all.ToJsonString());
	}

	static void Write<T>(string tag, T value)
	{
		JsonObject all = ReadAll();
		all[tag] = JsonSerializer.SerializeToNode(value, options);
		WriteAll(all);
	}

	public static bool Exists(string tag)
	{
		return ReadAll().ContainsKey(tag);
	}

	/// <summary>
	/// Throws when nothing is saved under the tag.
	/// </summary>
	public static T Load<T>(string tag)
	{
		JsonNode node;
		if (!ReadAll().TryGetPropertyValue(tag, out node))
			throw new KeyNotFoundException("ES2: nothing saved under " + tag);
		return node == null ? default(T) : node.Deserialize<T>(options);
	}

	public static T[] LoadArray<T>(string tag)
	{
		return Load<T[]>(tag);
	}

	public static Dictionary<K, V> LoadDictionary<K, V>(string tag)
	{
		return Load<Dictionary<K, V>>(tag);
	}

	public static void Save<T>(T value, string tag)
	{
		Write(tag, value);
	}

	public static void Save<T>(T[] value, string tag)
	{
		Write(tag, value);
	}

	public static void Save<K, V>(Dictionary<K, V> value, string tag)
	{
		Write(tag, value);
	}

	public static void Delete(string tag)
	{
		JsonObject all = ReadAll();
		if (all.Remove(tag))
			WriteAll(all);
	}
}
