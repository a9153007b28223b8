-- The sample school database (a SQLite file here, read through the OLE DB stand-in), laid out as
-- routesToSchoolConfig.xml names it.
CREATE TABLE Schools (SchoolRef TEXT, SchoolName TEXT);
CREATE TABLE Locations (SchoolRef TEXT, LocationName TEXT, Easting REAL, Northing REAL);
CREATE TABLE Tags (TagId INTEGER, TagValue TEXT);
CREATE TABLE SchoolTags (SchoolRef TEXT, TagId INTEGER);
INSERT INTO Schools VALUES ('S1', 'Hill School'), ('S2', 'Park School');
INSERT INTO Locations VALUES ('S1', 'Main Gate', 451000, 207520), ('S1', 'Back Gate', 450520, 207510),
  ('S2', 'Front Gate', 450050, 206980);
INSERT INTO Tags VALUES (1, 'Primary'), (2, 'Secondary');
INSERT INTO SchoolTags VALUES ('S1', 2), ('S2', 1);
