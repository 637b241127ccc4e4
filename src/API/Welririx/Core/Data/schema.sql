CREATE TABLE Vendor (VendorKey INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, EffectiveDate DATETIME, ExpireDate DATETIME, Comments TEXT);
CREATE TABLE Contact (ContactKey INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE Manufacturer (ManufacturerKey INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Name TEXT);
CREATE TABLE VendorContact (VendorContactKey INTEGER PRIMARY KEY AUTOINCREMENT, VendorKey INTEGER, ContactKey INTEGER);
CREATE TABLE VendorManufacturer (VendorManufacturerKey INTEGER PRIMARY KEY AUTOINCREMENT, VendorKey INTEGER, ManufacturerKey INTEGER);
-- Key 1 is the code's "no record": keys start from 2.
INSERT INTO sqlite_sequence (name, seq) VALUES ('Vendor', 1), ('Contact', 1), ('Manufacturer', 1), ('VendorContact', 1), ('VendorManufacturer', 1);
INSERT INTO Contact (Name) VALUES ('Ann Archer'), ('Ben Baker'), ('Cleo Carter');
INSERT INTO Manufacturer (Code, Name) VALUES ('M01', 'Acme Tools'), ('M02', 'Bolt Works'), ('M03', 'Crane Parts');
