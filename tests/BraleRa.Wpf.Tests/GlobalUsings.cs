// The tests' own project-wide usings; 007's (007_BraleRaWpf/src/GlobalUsings.cs) are linked in
// Links.Base.props.
global using ALTENOR.Common.Dto;
global using ALTENOR.Common.Enums;
global using BraleRa.Wpf.ViewModels;
global using Prism.Dialogs;
