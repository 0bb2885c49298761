CREATE TABLE MainSettings (NumberOfQuestions INTEGER, PassingScore REAL);
CREATE TABLE FalseAlarmQuestions (AutoCount1 INTEGER PRIMARY KEY, Question TEXT, Answer1 TEXT, Answer2 TEXT, Answer3 TEXT, Answer4 TEXT, Answer5 TEXT,
  Answer6 TEXT, Answer7 TEXT, Answer8 TEXT, Answer9 TEXT, Answer10 TEXT, CorrectResponse INTEGER);
CREATE TABLE TestPages (PageNo INTEGER PRIMARY KEY, PageText TEXT);

INSERT INTO MainSettings VALUES (3, 70);
INSERT INTO FalseAlarmQuestions (AutoCount1, Question, Answer1, Answer2, Answer3, Answer4, CorrectResponse) VALUES
  (1, 'Who should know the alarm code?', 'Everyone who may open the premises', 'Only the owner', 'Nobody', NULL, 1),
  (2, 'What should you do before opening a door or window in a guarded area?', 'Nothing', 'Disarm the system first', NULL, NULL, 2),
  (3, 'How often should the alarm company service the system?', 'Never', 'Only after a false alarm', 'Once a year or as the company advises', NULL, 3),
  (4, 'What can set off a motion detector by mistake?', 'A closed door', 'Pets, balloons or moving decorations', 'A locked window', 'A dark room', 2),
  (5, 'What should you do after setting off the alarm by mistake?', 'Leave the premises', 'Unplug the panel', 'Call the alarm company at once with your password', NULL, 3);
INSERT INTO TestPages VALUES
  (1, '<h3>Why false alarms matter</h3><p>Each false alarm sends officers away from real emergencies. Most false alarms are caused by the people who use the system, so most can be prevented.</p>'),
  (2, '<h3>Know your system</h3><p>Everyone who may open the premises should know how to arm and disarm the system, the code, and the password for the alarm company.</p>'),
  (3, '<h3>Keep it in good repair</h3><p>Have the system serviced regularly, replace weak batteries, and keep pets, balloons and plants away from motion detectors.</p>'),
  (4, '<h3>When a mistake happens</h3><p>Call your alarm company at once and give your password, so that it can cancel the call before officers are sent.</p>');
