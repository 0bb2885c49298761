CREATE TABLE ALARM_LICENSES (AlarmNo TEXT PRIMARY KEY, LicType TEXT, LastName TEXT, FirstName TEXT, StrNum TEXT, FullStreet TEXT,
  City TEXT, State TEXT, Zip TEXT, Password TEXT, email TEXT);
CREATE TABLE ALARM_RESPONSES (AlarmNo TEXT, ResponseDate DATETIME, IncidentNo TEXT, Disposition TEXT, IgnoreAlarm INTEGER DEFAULT 0);
CREATE TABLE ALARM_ACTIONS (AlarmNo TEXT, LicType TEXT, ActionDate DATETIME, LetterType TEXT, InvoiceNo TEXT, Charge REAL DEFAULT 0,
  payment REAL DEFAULT 0, refund REAL DEFAULT 0, adjudication REAL DEFAULT 0, IsOutstanding INTEGER DEFAULT 0, Remarks TEXT);
CREATE TABLE ALARM_RELATED_NAMES (AlarmNo TEXT, PersonType TEXT, Name TEXT, email TEXT);
CREATE TABLE ALARM_NOTES (Agency TEXT, AssignedTo TEXT, CreatedBy TEXT, DueDate TEXT, Subject TEXT, NoteDate TEXT, Remarks TEXT, Completed INTEGER);

INSERT INTO ALARM_LICENSES VALUES
  ('1001', 'AR', 'Smith', 'John', '12', 'Oak Street', 'Springfield', 'IL', '62701', 'alarm1', 'jsmith@example.com'),
  ('1002', 'AR', 'Jones', 'Mary', '40', 'Elm Avenue', 'Springfield', 'IL', '62702', 'secret2', NULL),
  ('1003', 'AR', 'Brown', 'Alex', '7', 'Pine Road', 'Springfield', 'IL', '62703', 'brown33', 'abrown@example.com'),
  ('1004', 'AR', 'Green', 'Pat', '88', 'Maple Court', 'Springfield', 'IL', '62704', 'green44', '');
INSERT INTO ALARM_RELATED_NAMES VALUES
  ('1002', 'Responsible Party', 'Elm Property Management', 'manager@example.com'),
  ('1004', 'Responsible Party', 'Maple Rentals', 'rentals@example.com');
INSERT INTO ALARM_RESPONSES VALUES
  ('1001', '2026-02-03', 'R-2601', 'Burglar alarm, no cause found', 0),
  ('1001', '2026-04-18', 'R-2602', 'Wind moved a door', 0),
  ('1001', '2026-06-09', 'R-2603', 'Power failure', 1),
  ('1001', '2026-07-22', 'R-2604', 'Employee error', 0),
  ('1001', '2026-09-30', 'R-2605', 'Pet in a guarded room', 0);
INSERT INTO ALARM_ACTIONS (AlarmNo, LicType, ActionDate, LetterType, InvoiceNo, Charge, payment, IsOutstanding) VALUES
  ('1001', 'AR', '2026-04-20', 'Warning Letter', '', 0, 0, 0),
  ('1001', 'AR', '2026-07-25', 'False Alarm Invoice', 'INV-1001', 50, 50, 0),
  ('1001', 'AR', '2026-08-02', 'False Alarm Invoice', 'INV-1002', 75, 0, 1),
  ('1001', 'AR', '2026-10-03', 'False Alarm Invoice', 'INV-1003', 100, 25, 1),
  ('1001', 'AR', '2026-11-15', 'Late Fee Invoice', 'INV-1004', 150, 0, 1);
