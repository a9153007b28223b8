-- The sample gazetteer: addresses along the roads of map.txt.
CREATE TABLE IF NOT EXISTS gazetteer (easting double precision, northing double precision, houseno integer, street text, postcode text);
DELETE FROM gazetteer;
INSERT INTO gazetteer VALUES
  (450100, 207020, 1, 'High Street', 'AB1 2CD'),
  (450800, 206980, 10, 'High Street', 'AB1 2CE'),
  (450520, 207300, 3, 'Church Road', 'AB1 3EF'),
  (451020, 207250, 7, 'Mill Lane', 'AB1 4GH');
