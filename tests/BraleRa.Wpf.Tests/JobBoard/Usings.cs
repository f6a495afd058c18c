global using ALTENOR.Common.Dto;
global using ALTENOR.Common.Enums;
global using BraleRa.Wpf.Model;
global using BraleRa.Wpf.Services;
global using BraleRa.Wpf.ViewModels;
global using Prism.Dialogs;
