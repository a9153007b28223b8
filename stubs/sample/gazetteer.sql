-- The sample gazetteer: addresses along the roads of map.txt.
DROP TABLE IF EXISTS gazetteer;
CREATE TABLE gazetteer (easting double precision, northing double precision, houseno integer, street text, postcode text, address text);
INSERT INTO gazetteer VALUES
  (450100, 207020, 1, 'High Street', 'AB1 2CD', '1 High Street'),
  (450800, 206980, 10, 'High Street', 'AB1 2CE', '10 High Street'),
  (450520, 207300, 3, 'Church Road', 'AB1 3EF', '3 Church Road'),
  (451020, 207250, 7, 'Mill Lane', 'AB1 4GH', '7 Mill Lane');
