global using BraleRa.Wpf.Model;
global using BraleRa.Wpf.Services;
