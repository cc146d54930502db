-- Sample warehouse data: application 01, Tool Crib. Six transaction fields for check-in make a
-- second screen; six add fields, with a decimal and a logical one, make two add screens.
CREATE TABLE itemstru (FIELD_NAME TEXT, FIELD_TYPE TEXT, FIELD_LEN INTEGER, FIELD_DEC INTEGER, FIELD_MODE TEXT, FIELD_WHEN TEXT, FIELD_DESC TEXT);
INSERT INTO itemstru VALUES ('ITEM_NO', 'C', 15, 0, 'K', '', 'Tool');
INSERT INTO itemstru VALUES ('ITEM_DESC', 'C', 30, 0, 'R2', '', 'Description');
INSERT INTO itemstru VALUES ('ASSIGN_LOC', 'C', 10, 0, '', '', 'Assigned location');
INSERT INTO itemstru VALUES ('SERIAL', 'C', 20, 0, 'A', '', 'Serial number');
INSERT INTO itemstru VALUES ('MAKER', 'C', 20, 0, 'A', '', 'Maker');
INSERT INTO itemstru VALUES ('PRICE', 'N', 10, 2, 'RA', '', 'Price');
INSERT INTO itemstru VALUES ('IN_USE', 'L', 1, 0, 'A', '', 'In use');
INSERT INTO itemstru VALUES ('MODEL', 'C', 20, 0, 'A', '', 'Model');
INSERT INTO itemstru VALUES ('WEIGHT', 'N', 8, 3, 'A', '', 'Weight');

CREATE TABLE transtru (FIELD_NAME TEXT, FIELD_TYPE TEXT, FIELD_LEN INTEGER, FIELD_DEC INTEGER, FIELD_MODE TEXT, FIELD_WHEN TEXT, FIELD_DESC TEXT);
INSERT INTO transtru VALUES ('JOB_NO', 'C', 10, 0, 'U', 'IOA', 'Job');
INSERT INTO transtru VALUES ('HOURS', 'N', 5, 1, 'U', 'I', 'Hours used');
INSERT INTO transtru VALUES ('QTY', 'N', 5, 0, 'U', 'IM', 'Quantity');
INSERT INTO transtru VALUES ('DUE', 'D', 8, 0, 'U', 'I', 'Due date');
INSERT INTO transtru VALUES ('NOTE', 'M', 10, 0, 'U', 'I', 'Note');
INSERT INTO transtru VALUES ('DAMAGED', 'L', 1, 0, 'U', 'IP', 'Damaged');
INSERT INTO transtru VALUES ('COST', 'N', 8, 2, 'R', 'I', 'Cost');

CREATE TABLE calc (TYPE TEXT, DBTYPE TEXT, RESULT_FLD TEXT, OPERATOR TEXT, VALIDATE INTEGER, RELDB TEXT, RELFLD TEXT, RELDESCFLD TEXT);
INSERT INTO calc VALUES ('D', 'T', 'JOB_NO', 'K', 0, '', '', '');
