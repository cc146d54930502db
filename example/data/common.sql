-- Sample warehouse data: the database "common" read by BTBuilder.CreateOBRENEX.
CREATE TABLE applctns (appl_no TEXT, appl_id TEXT, appl_desc TEXT, appl_sets TEXT);
INSERT INTO applctns VALUES ('01', '1', 'Tool Crib', 'NNNNNNNNNNNNNNNNNNNNNN');
INSERT INTO applctns VALUES ('02', '2', 'Stock Room', 'NNNNNNNNNNNNNNNNNNNNNI');
INSERT INTO applctns VALUES ('03', '3', 'Not Chosen', 'NNNNNNNNNNNNNNNNNNNNNN');

CREATE TABLE locstru (FIELD_NAME TEXT, FIELD_TYPE TEXT, FIELD_LEN INTEGER, FIELD_DEC INTEGER, FIELD_MODE TEXT, FIELD_WHEN TEXT, FIELD_DESC TEXT);
INSERT INTO locstru VALUES ('LOC_NO', 'C', 10, 0, 'K', '', 'Location');
INSERT INTO locstru VALUES ('LOC_DESC', 'C', 30, 0, '2', '', 'Location name');

CREATE TABLE userstru (FIELD_NAME TEXT, FIELD_TYPE TEXT, FIELD_LEN INTEGER, FIELD_DEC INTEGER, FIELD_MODE TEXT, FIELD_WHEN TEXT, FIELD_DESC TEXT);
INSERT INTO userstru VALUES ('USER_NO', 'C', 10, 0, 'K', '', 'User');
INSERT INTO userstru VALUES ('USER_NAME', 'C', 30, 0, '2', '', 'User name');
INSERT INTO userstru VALUES ('USER_PASS', 'C', 8, 0, 'R', '', 'Password');

-- button -5 holds four captions, each a character whose code is its length and then the text.
CREATE TABLE screen (appl_no TEXT, button INTEGER, command TEXT, process TEXT);
INSERT INTO screen VALUES ('', 0, 'Warehouse Terminal', 'title');
INSERT INTO screen VALUES ('01', -5, char(5) || 'Issue' || char(6) || 'Return' || char(7) || 'Reserve' || char(4) || 'Move', '');

CREATE TABLE pdtprog (COMMAND TEXT, Field1 TEXT, Field2 TEXT, Field13 TEXT);
INSERT INTO pdtprog VALUES ('password', '', 'IN', '1001');
INSERT INTO pdtprog VALUES ('password', '', 'OUT', '1002');
INSERT INTO pdtprog VALUES ('password', '', 'MOVE', '1003');
INSERT INTO pdtprog VALUES ('password', '', 'ADD', '1004');
INSERT INTO pdtprog VALUES ('password', '', 'PHYS', '1005');
INSERT INTO pdtprog VALUES ('password', '', 'STARTUP', '2001');
INSERT INTO pdtprog VALUES ('password', '', 'SETAPP', '2002');
INSERT INTO pdtprog VALUES ('password', '', 'NONE', '');
INSERT INTO pdtprog VALUES ('Force_Pick', '1', '', '');
INSERT INTO pdtprog VALUES ('LUSRLOOK', '1', '', '');
INSERT INTO pdtprog VALUES ('LLOCLOOK', '1', '', '');

CREATE TABLE calc (TYPE TEXT, DBTYPE TEXT, RESULT_FLD TEXT, OPERATOR TEXT, VALIDATE INTEGER, RELDB TEXT, RELFLD TEXT, RELDESCFLD TEXT);
INSERT INTO calc VALUES ('D', 'U', 'USER_NO', 'K', 0, '', '', '');
