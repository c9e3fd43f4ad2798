// Stands in for the game's coupon server: a small HTTP service on 127.0.0.1 that checks the code
// posted in the form field "couponText" against a data file of codes and answers JSON:
// {"type":"ok","gold":G,"cash":C} once per code, {"type":"expired"} for a used or out-of-date
// code, {"type":"error"} for an unknown one.
// Settings: port (first argument or COUPON_PORT, default 8089); the data file (COUPON_DATA,
// default coupons.txt beside the program: "CODE GOLD CASH LAST-VALID-DAY" a line, # for comments);
// the file of used codes (second argument or COUPON_STATE, default in the temp folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("COUPON_PORT") ?? "8089";
string dataFile = Environment.GetEnvironmentVariable("COUPON_DATA") ?? Path.Combine(AppContext.BaseDirectory, "coupons.txt");
string stateFile = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("COUPON_STATE")
	?? Path.Combine(Path.GetTempPath(), "coupon-server-" + port + "-used.txt");

Dictionary<string, string[]> coupons = File.ReadAllLines(dataFile)
	.Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
	.Where(f => f.Length == 4 && !f[0].StartsWith("#"))
	.ToDictionary(f => f[0], f => f);
HashSet<string> used = new HashSet<string>(File.Exists(stateFile) ? File.ReadAllLines(stateFile) : new string[0]);

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("coupon server on http://127.0.0.1:" + port + "/");

while (true)
{
	HttpListenerContext context = listener.GetContext();
	string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
	string code = body.Split('&').Select(pair => pair.Split('=', 2))
		.Where(kv => kv.Length == 2 && WebUtility.UrlDecode(kv[0]) == "couponText")
		.Select(kv => WebUtility.UrlDecode(kv[1]).Trim()).FirstOrDefault() ?? "";

	string reply = "{\"type\":\"error\"}";
	if (coupons.TryGetValue(code, out string[] coupon))
	{
		DateTime lastDay = DateTime.ParseExact(coupon[3], "yyyy-MM-dd", CultureInfo.InvariantCulture);
		if (used.Contains(code) || DateTime.Today > lastDay)
			reply = "{\"type\":\"expired\"}";
		else
		{
			used.Add(code);
			File.AppendAllLines(stateFile, new[] { code });
			reply = "{\"type\":\"ok\",\"gold\":" + int.Parse(coupon[1]) + ",\"cash\":" + int.Parse(coupon[2]) + "}";
		}
	}
	byte[] bytes = Encoding.UTF8.GetBytes(reply);
	context.Response.ContentType = "application/json";
	context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	context.Response.Close();
}
