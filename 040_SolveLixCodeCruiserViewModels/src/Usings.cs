global using SolveLix.CodeCruiser.Data.Contracts;
global using SolveLix.Database.Contracts;
global using SolveLix.ViewModels;
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using System.Text;
global using System.Threading.Tasks;
