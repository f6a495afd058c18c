global using BraleRa.Wpf.Model;
global using BraleRa.Wpf.Services;
global using BraleRa.Wpf.Services.SheetsWriters;
global using CaltaNia.Services.Assemblies;
global using CaltaNia.Services.Ship;
global using CaltaNia.Services.Siz;
global using SpreadsheetUtil;
