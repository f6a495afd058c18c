// The project-wide usings of 007 (007_BraleRaWpf/src/GlobalUsings.cs) that the linked files rely
// on, without the WPF ones.
global using System.Configuration;
global using System.IO;
global using System.Net.Http;
global using System.Windows.Input;
global using Microsoft.Extensions.Logging;
global using Prism.Commands;
global using Prism.Ioc;
global using BraleRa.Wpf.Model;
global using BraleRa.Wpf.Services;
global using BraleRa.Wpf.Services.PrismDialogService;
global using BraleRa.Wpf.Services.SheetsWriters;
global using CaltaNia.Services.Assemblies;
global using CaltaNia.Services.Ship;
global using CaltaNia.Services.Siz;
global using SpreadsheetUtil;

// The tests' own.
global using ALTENOR.Common.Dto;
global using ALTENOR.Common.Enums;
global using BraleRa.Wpf.ViewModels;
global using Prism.Dialogs;
