// The project-wide usings of 007 (007_BraleRaWpf/src/GlobalUsings.cs) that the linked files rely
// on, without the WPF ones.
global using System.Configuration;
global using System.IO;
global using System.Net.Http;
global using System.Windows.Input;
global using Microsoft.Extensions.Logging;
global using Prism.Commands;
global using Prism.Ioc;
