// Stand-in for the app's web hosts (file storage, content lookup, uploads, user type change), not the
// real services. Requests arrive as /HOST/PATH (the engine's WWW_REDIRECT setting) and work on a data
// folder. Arguments: port, data folder. It listens on 127.0.0.1 only.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class WebServer
{
	static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1]).WaitForShutdown();
	}

	public static WebApplication Start(int port, string data)
	{
		WebApplication app = WebApplication.Create();
		app.Urls.Add("http://127.0.0.1:" + port);
		string storage = Path.Combine(data, "storage.example");
		string uploads = Path.Combine(data, "uploads");

		app.MapGet("/storage.example/{**path}", (string path) =>
			File.Exists(Path.Combine(storage, path)) ? Results.Bytes(File.ReadAllBytes(Path.Combine(storage, path))) : Results.NotFound());

		// The names of a code's content files, one a line.
		app.MapPost("/getcontent.media-host.example", async (HttpRequest request) =>
		{
			string code = (await request.ReadFormAsync())["acsess_Code"];
			string folder = Path.Combine(storage, "content-bucket", code);
			return code != "" && Directory.Exists(folder)
				? Results.Text(string.Join("\n", Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n)))
				: Results.NotFound();
		});

		app.MapGet("/uploadvideo.media-host.example", () => "https://uploadvideo.media-host.example/upload");
		app.MapGet("/uploadimages.media-host.example", () => "https://uploadimages.media-host.example/upload");
		app.MapPost("/{host}/upload", async (HttpRequest request) =>
		{
			IFormCollection form = await request.ReadFormAsync();
			IFormFile file = form.Files["uploaded_files"];
			string folder = Path.Combine(uploads, form["Type"]);
			Directory.CreateDirectory(folder);
			using (FileStream stream = File.Create(Path.Combine(folder, file.FileName)))
				await file.CopyToAsync(stream);
			return "Done";
		});

		app.MapPost("/changeusertype.media-host.example", async (HttpRequest request) =>
		{
			IFormCollection form = await request.ReadFormAsync();
			Directory.CreateDirectory(uploads);
			await File.AppendAllTextAsync(Path.Combine(uploads, "types.txt"), form["acsess_VideoName"] + " " + form["acsess_Type"] + "\n");
			return "Done";
		});

		app.Start();
		return app;
	}
}
