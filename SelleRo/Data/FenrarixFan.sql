-- Makes FenrarixFan.db3, the fan price file that FanCalculationsInit reads (unencrypted SQLite 3):
--   sqlite3 FenrarixFan.db3 < FenrarixFan.sql
-- SAMPLE VALUES: the original price lists are not in the repository. The rows name the fans that the
-- vendor library stand-ins in stubs/native know (FANselect.dll: FanId; EbmPapstFan.dll: Model).
-- ZiehlAbegg.FanId is an integer article number (limitedOffer parses it; 116854-116881 are hidden then);
-- characters 3-4 of Model are the impeller diameter in cm. EBM.Model is unique (one price per model).
CREATE TABLE ZiehlAbegg (FanId TEXT, Model TEXT, Price REAL);
INSERT INTO ZiehlAbegg (FanId, Model, Price) VALUES
  ('116850', 'GR31C-ZID.DG.CR', 612.0),
  ('116852', 'GR35C-ZID.DG.CR', 668.0),
  ('116856', 'GR40C-ZID.GG.CR', 745.0),
  ('116860', 'GR45C-ZID.GG.CR', 829.0),
  ('116890', 'GR50C-ZID.GH.CR', 958.0),
  ('116892', 'GR56C-ZID.GL.CR', 1104.0);
CREATE TABLE EBM (Model TEXT, Price REAL);
INSERT INTO EBM (Model, Price) VALUES
  ('R3G355AX5690', 655.0),
  ('R3G400AQ3101', 742.0),
  ('R3G450AZ3001', 871.0),
  ('R3G500AQ3301', 1019.0),
  ('R3G560AQ0401', 1206.0),
  ('K3G630AR0201', 1488.0);
