// 007's own project-wide usings (007_BraleRaWpf/src/GlobalUsings.cs) that the linked files rely on.
global using BraleRa.Wpf.Model;
global using BraleRa.Wpf.Services;
global using BraleRa.Wpf.Services.PrismDialogService;
global using ALTENOR.Common.Enums;
