// Stand-in for the Parse SDK for Unity (namespace Parse): the members that the game's
// ParseManagerClass calls, over Parse's REST API with HttpClient. Each call runs in the background
// and returns a Task; the game's coroutines wait for task.IsCompleted. The server (ParseClient.ServerURL)
// and its keys are settings, by default the parse-server that parse/start.sh runs on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	/// <summary>
	/// Each call goes as a REST request to the Parse server on a background task; Request throws on
	/// a failed status and hands back the parsed JSON reply.
	/// </summary>
	public static class ParseClient
	{
		public static string ServerURL = Env("PARSE_SERVER_URL", "http://127.0.0.1:" + Env("PARSE_PORT", "1337") + "/parse/");
		static readonly string ApplicationId = Env("PARSE_APP_ID", "localApp");
		static readonly string RestApiKey = Env("PARSE_REST_KEY", "localRestKey");

		static readonly HttpClient http = new HttpClient();

		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		internal static Task<JsonElement> Request(HttpMethod method, string path, object body)
		{
			return Engine.Network(Task.Run(async () =>
			{
				HttpRequestMessage request = new HttpRequestMessage(method, ServerURL.TrimEnd('/') + "/" + path);
				request.Headers.Add("X-Parse-Application-Id", ApplicationId);
				request.Headers.Add("X-Parse-REST-API-Key", RestApiKey);
				if (body != null)
					request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
				using (HttpResponseMessage response = await http.SendAsync(request))
				{
					string text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode)
						throw new HttpRequestException((int)response.StatusCode + " " + text);
					return JsonDocument.Parse(text).RootElement.Clone();
				}
			}));
		}
	}

	public class ParseObject
	{
		readonly string className;
		readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			this.className = className;
		}

		internal ParseObject(string className, JsonElement json) : this(className)
		{
			foreach (JsonProperty p in json.EnumerateObject())
				data[p.Name] = p.Value;
		}

		public object this[string key]
		{
			set { data[key] = value; }
		}

		public T Get<T>(string key)
		{
			object value = data[key];
			return value is JsonElement json ? json.Deserialize<T>() : (T)value;
		}

		/// <summary>
		/// The reply's objectId is not kept, so saving again posts a new object, unlike Parse,
		/// which updates the saved one.
		/// </summary>
		public Task SaveAsync()
		{
			return ParseClient.Request(HttpMethod.Post, "classes/" + className, data);
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly Dictionary<string, object> where = new Dictionary<string, object>();
		string order;
		int limit = -1;

		public ParseQuery(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Changes this query and returns it, unlike Parse, whose queries are immutable and return
		/// a new one.
		/// </summary>
		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			where[key] = value;
			return this;
		}

		public ParseQuery<T> OrderBy(string key)
		{
			order = key;
			return this;
		}

		public ParseQuery<T> Limit(int count)
		{
			limit = count;
			return this;
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Engine.Network(Find());
		}

		async Task<IEnumerable<T>> Find()
		{
			string path = "classes/" + className + "?where=" + Uri.EscapeDataString(JsonSerializer.Serialize(where))
				+ (order == null ? "" : "&order=" + Uri.EscapeDataString(order)) + (limit < 0 ? "" : "&limit=" + limit);
			JsonElement reply = await ParseClient.Request(HttpMethod.Get, path, null);
			List<T> results = new List<T>();
			foreach (JsonElement json in reply.GetProperty("results").EnumerateArray())
				results.Add((T)new ParseObject(className, json));
			return results;
		}
	}

	public class ParseConfig
	{
		JsonElement parameters;

		public static Task<ParseConfig> GetAsync()
		{
			return Engine.Network(Get());
		}

		static async Task<ParseConfig> Get()
		{
			JsonElement reply = await ParseClient.Request(HttpMethod.Get, "config", null);
			return new ParseConfig { parameters = reply.GetProperty("params") };
		}

		public T Get<T>(string key)
		{
			return parameters.GetProperty(key).Deserialize<T>();
		}
	}
}
