// Project-wide usings that the files rely on (e.g. ViewModels/BillOfMaterialsViewModel.cs names
// services, models, Prism, CaltaNia readers and settings with two usings of its own; the
// BomEditor views name UserControl without importing System.Windows.Controls).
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
global using UserControl = System.Windows.Controls.UserControl;
