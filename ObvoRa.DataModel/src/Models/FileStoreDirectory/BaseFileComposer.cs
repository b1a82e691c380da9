/*
 * Builds file and directory paths under a root, using an extension that each subclass defines. The
 * public overloads pick a middle directory (the driver's full name, the vehicle's registration
 * alias or a given string), and all of them go through ConstructPath.
 */
using System.IO;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public abstract class BaseFileComposer
    {
        public string RootPath { get; private set; }
        public string Year { get; private set; }
        public string Month { get; private set; }
        protected abstract string Extension { get; }

        protected BaseFileComposer(string rootPath, string year = null, string month = null)
        {
            RootPath = rootPath;
            Year = year;
            Month = month;
        }

        public string GetPath(string fileName, Driver driver)
        {
            return ConstructPath(fileName, driver.FullName);
        }

        public string GetPath(string fileName, Vehicle vehicle)
        {
            return ConstructPath(fileName, vehicle.RegistrationNumber.AliasOfRegistrationNumber);
        }

        public string GetPath(string fileName, string middleDirectory)
        {
            return ConstructPath(fileName, middleDirectory);
        }

        public string GetDirectoryPath(string middleDirectory)
        {
            return ConstructPath(null, middleDirectory, true);
        }

        protected virtual string ConstructPath(string fileName, string middleDirectory, bool onlyDirectory = false)
        {
            string path = RootPath;

            // The layout Root/Year/middle/Month is used only when both Year and Month are set. For
            // example, RootPath R, Year Y, Month M and middle directory D give R\Y\D\M. Otherwise
            // files sit directly in RootPath and middleDirectory is ignored.
            if (Year != null && Month != null)
            {
                path = Path.Combine(RootPath, Year);
                path = Path.Combine(path, middleDirectory);
                path = Path.Combine(path, Month);
            }

            if (!onlyDirectory)
            {
                // Extension is appended to the name exactly as given, with no separator added.
                path = Path.Combine(path, fileName + Extension);
            }

            return path;
        }
    }
}
