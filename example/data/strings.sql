-- Sample warehouse data: the database "strings", table strengls (the default ResourceTableName).
CREATE TABLE strengls (num INTEGER, str1 TEXT);
INSERT INTO strengls VALUES (474, 'CHECK IN');
INSERT INTO strengls VALUES (484, 'CHECK OUT');
INSERT INTO strengls VALUES (499, 'CONSUME');
INSERT INTO strengls VALUES (500, 'RESTOCK');
INSERT INTO strengls VALUES (526, 'Quantity');
INSERT INTO strengls VALUES (545, 'MOVE');
INSERT INTO strengls VALUES (827, 'Select an item:');
INSERT INTO strengls VALUES (1039, 'Select application');
INSERT INTO strengls VALUES (1161, 'ADD');
INSERT INTO strengls VALUES (1849, 'Physical');
INSERT INTO strengls VALUES (2348, 'Cancel');
