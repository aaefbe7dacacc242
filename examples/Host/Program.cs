// Does the Office host's part and no more: loads the add-in from the path given, creates its Initialization,
// then asks for NetOffice's ExcelApi and prints the file it came from.
using System;
using System.Reflection;

class Program
{
    static void Main(string[] args)
    {
        Assembly metrics = Assembly.LoadFrom(args[0]);
        // Created first so the ExcelApi load below can resolve from the add-in's folder.
        Activator.CreateInstance(metrics.GetType("Metrics.Initialization"));
        Console.WriteLine(Assembly.Load("ExcelApi, Version=1.6.0.0, Culture=neutral, PublicKeyToken=9084b9221296229e").Location);
    }
}
