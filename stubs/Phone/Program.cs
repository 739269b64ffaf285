// Stand-in for the phone: runs the app in a console; each input line is a key press (see PhoneHost).
using System;
using System.IO;
using System.Text;
using Phone;

var server = "http://127.0.0.1:5080/";
var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".housing-phone");
for (var i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--server")
        server = args[++i];
    else if (args[i] == "--data")
        data = args[++i];
}

Console.OutputEncoding = Encoding.UTF8;
// Piped input is echoed, so the output reads as a transcript.
Func<string> readLine = () =>
{
    var line = Console.In.ReadLine();
    if (line != null && Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    return line;
};

var phone = new PhoneHost();
phone.Start(server, data, readLine, Console.Out);
phone.Run("show");
while (!phone.Quit)
{
    var line = readLine();
    if (line == null)
        break;
    phone.Run(line);
}
phone.Stop();
