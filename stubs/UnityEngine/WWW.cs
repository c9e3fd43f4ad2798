// Stands in for Unity's engine (UnityEngine): WWW and WWWForm, a form posted over real HTTP (HttpClient).
// The request runs in the background; `yield return www` waits until it is done.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();

		public string error { get; private set; }
		byte[] bytes;
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		volatile bool done;
		public override bool keepWaiting { get { return !done; } }

		public WWW(string url, WWWForm form)
		{
			Engine.Network(Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (System.Exception e) { error = e.Message; }
				done = true;
			}));
		}
	}
}
