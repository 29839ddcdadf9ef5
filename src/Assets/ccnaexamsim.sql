-- CCNA Exam Simulator: schema and seed data of the asset database ccnaexamsim.sqlite.
-- The build runs: sqlite3 ccnaexamsim.sqlite < Assets/ccnaexamsim.sql

-- Candidates. Row 1 is the administrator, so the first candidate gets User_id 2.
CREATE TABLE Singuser_login (User_id INTEGER PRIMARY KEY AUTOINCREMENT, User_Name TEXT);
INSERT INTO Singuser_login (User_id, User_Name) VALUES (1, 'Admin');

-- Rate prompt: RemindAgain is '0' or the date after which to ask again.
CREATE TABLE Reviews (SrNo INTEGER, NeverAsk INTEGER, RemindAgain TEXT);
INSERT INTO Reviews (SrNo, NeverAsk, RemindAgain) VALUES (1, 0, '0');

-- MaxTime is in minutes.
CREATE TABLE AdminConfig (SrNo INTEGER, ExamName TEXT, ExamNum TEXT, MaxTime INTEGER, NofQuesPerExam INTEGER, MaxScore INTEGER, PassPercentage INTEGER, Nightmode INTEGER, FullScreen INTEGER);
INSERT INTO AdminConfig (SrNo, ExamName, ExamNum, MaxTime, NofQuesPerExam, MaxScore, PassPercentage, Nightmode, FullScreen) VALUES (1, 'CCNA Exam Simulator', '200-301', 30, 5, 100, 70, 0, 0);

-- Full-version activation: no row is activated.
CREATE TABLE Activation (SrNo INTEGER, ActivationKey TEXT, Activated INTEGER);

CREATE TABLE categories ([Index] INTEGER, CatName TEXT);
INSERT INTO categories ([Index], CatName) VALUES (0, 'Network Fundamentals');
INSERT INTO categories ([Index], CatName) VALUES (1, 'IP Connectivity');
INSERT INTO categories ([Index], CatName) VALUES (2, 'Security Fundamentals');

-- QType: S single choice, M multiple choice, DT1 image drag, DT2 drag to match, DT3 drag to order.
-- ExhibitPath: 'NA' or an asset file name. CatInd: categories.[Index]. bkmark: 0 or 1.
CREATE TABLE Questions (QId INTEGER PRIMARY KEY, QName TEXT, QType TEXT, ExhibitPath TEXT, Expln TEXT, CatInd INTEGER, bkmark INTEGER);

-- [Index] is 1-based per question; CorrectAns 1 marks a right option. Drag questions have no rows.
CREATE TABLE Answers (QId INTEGER, [Index] INTEGER, Answer TEXT, CorrectAns INTEGER);

-- The questions of the running session ([Index] 1-based), and the options picked.
CREATE TABLE QuestIds ([Index] INTEGER, QId INTEGER, DiffLvl TEXT, Attempted INTEGER, Bookmarked INTEGER, Incorrect INTEGER, CatId INTEGER);
CREATE TABLE AnsSelected (QId INTEGER, Answer INTEGER);
CREATE TABLE User_Notes (QId INTEGER, notesfor_ques TEXT);
CREATE TABLE BookMark (QId INTEGER);
CREATE TABLE BookMarkExam (QId INTEGER);

-- DT2: row AnsSrno holds the slot text (Answer) and the item that belongs in it (Question).
CREATE TABLE DragNDrop (Qid INTEGER, AnsSrno INTEGER, Question TEXT, Answer TEXT, AnsRand INTEGER, AnsSel INTEGER, AnsCor INTEGER, Quesctlvisible INTEGER);
-- DT1: the answer with AnsSrNo i belongs on placeholder i (Dispcoranssrno i); 0 marks a distractor.
-- The options show in row order (SELECT DISTINCT Answer), so the rows are inserted shuffled.
CREATE TABLE Type1ImagePath (QID INTEGER, QName TEXT, ImgPathType1 TEXT);
CREATE TABLE Coordinates (Qid INTEGER, SrNo INTEGER, CtlLeft INTEGER, CtlTop INTEGER, CtlType TEXT);
CREATE TABLE DragDropType1 (Qid INTEGER, AnsSrNo INTEGER, Answer TEXT, AnsSel INTEGER, Dispcoranssrno INTEGER);
-- DT3: items are Question by AnsInd; slot AnsInd holds in Answer the text of the item that belongs there ('NA': no slot).
CREATE TABLE DragNDrop1 (Qid INTEGER, AnsInd INTEGER, Question TEXT, Answer TEXT, AnsSel INTEGER);

CREATE TABLE ResultsBrief ([Index] INTEGER PRIMARY KEY AUTOINCREMENT, CandidateName TEXT, UserName TEXT, ExamName TEXT, ExDate TEXT, ExTime TEXT, Score INTEGER, PassScore INTEGER, MaxScore INTEGER, Percentage INTEGER, Result TEXT, FileName TEXT, ExamNum TEXT);

-- 1 (S)
INSERT INTO Questions VALUES (1, 'Which layer of the OSI model provides logical addressing and chooses the best path for data between networks?', 'S', 'NA',
'<p><b>Answer: the network layer (Layer 3).</b></p><p>The network layer adds logical (IP) addresses and lets routers select a path from one network to another. The data link layer uses physical (MAC) addresses on a single link, the transport layer delivers segments end to end, and the session layer manages the dialog between applications.</p>', 0, 0);
INSERT INTO Answers VALUES (1, 1, 'Data link layer', 0);
INSERT INTO Answers VALUES (1, 2, 'Network layer', 1);
INSERT INTO Answers VALUES (1, 3, 'Transport layer', 0);
INSERT INTO Answers VALUES (1, 4, 'Session layer', 0);

-- 2 (M)
INSERT INTO Questions VALUES (2, 'Which two statements describe UDP? (Choose two.)', 'M', 'NA',
'<p><b>Answer: its header is only 8 bytes, and it suits real-time traffic.</b></p><p>UDP is connectionless: there is no three-way handshake, no acknowledgment, no retransmission and no reordering. Its small header keeps the overhead low, which is why voice and video, where late data is useless anyway, use it. Handshakes, retransmission and ordered delivery are features of TCP.</p>', 0, 0);
INSERT INTO Answers VALUES (2, 1, 'It sets up a session with a three-way handshake before it sends data.', 0);
INSERT INTO Answers VALUES (2, 2, 'Its header is only 8 bytes long, so it adds less overhead than TCP.', 1);
INSERT INTO Answers VALUES (2, 3, 'It retransmits any segment that is not acknowledged.', 0);
INSERT INTO Answers VALUES (2, 4, 'It suits real-time traffic such as voice, where late data is useless.', 1);
INSERT INTO Answers VALUES (2, 5, 'It guarantees that data arrives in the order in which it was sent.', 0);

-- 3 (DT2, as many items as slots)
INSERT INTO Questions VALUES (3, 'Drag each device or protocol on the left to the OSI layer on the right at which it operates.', 'DT2', 'NA',
'<p><b>Answer: Hub - Layer 1, Switch - Layer 2, Router - Layer 3, TCP - Layer 4.</b></p><p>A hub only repeats electrical signals out of every port (Physical). A switch forwards frames by their destination MAC address (Data Link). A router forwards packets by their destination IP address (Network). TCP provides reliable delivery of segments between hosts (Transport).</p>', 0, 0);
INSERT INTO DragNDrop VALUES (3, 1, 'Hub', 'Layer 1 - Physical', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (3, 2, 'Switch', 'Layer 2 - Data Link', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (3, 3, 'Router', 'Layer 3 - Network', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (3, 4, 'TCP', 'Layer 4 - Transport', 0, 0, 1, 1);

-- 4 (S, exhibit)
INSERT INTO Questions VALUES (4, 'Refer to the exhibit. The routing table of R1 holds these routes: 10.1.0.0/16 via 192.168.1.2, 10.1.1.0/24 via 192.168.2.2, 10.1.1.0/26 via 192.168.3.2 and a default route via 192.168.4.2. Which next hop does R1 use for a packet sent to 10.1.1.10?', 'S', 'exhibit1.png',
'<p><b>Answer: 192.168.3.2.</b></p><p>A router forwards a packet along the most specific route that matches it: the longest prefix match. 10.1.1.10 matches 10.1.0.0/16, 10.1.1.0/24 and 10.1.1.0/26 (10.1.1.0 - 10.1.1.63). The /26 route is the longest match, so its next hop 192.168.3.2 is used. The default route is used only when nothing else matches.</p>', 1, 0);
INSERT INTO Answers VALUES (4, 1, '192.168.1.2', 0);
INSERT INTO Answers VALUES (4, 2, '192.168.2.2', 0);
INSERT INTO Answers VALUES (4, 3, '192.168.3.2', 1);
INSERT INTO Answers VALUES (4, 4, '192.168.4.2', 0);

-- 5 (DT1, picture drawable dragtypeqid232)
INSERT INTO Questions VALUES (5, 'Host PC1 uses the address 192.168.10.45/27, and the router interface on its LAN uses the first usable address of the subnet. Drag the right address onto each placeholder of the exhibit, from top to bottom: the network address of the subnet, the default gateway of PC1, and the broadcast address of the subnet.', 'DT1', 'NA',
'<p><b>Answer: 192.168.10.32, 192.168.10.33, 192.168.10.63.</b></p><p>A /27 mask (255.255.255.224) cuts the last octet into blocks of 32 addresses: .0, .32, .64 and so on. 192.168.10.45 lies in the block 192.168.10.32 - 192.168.10.63, so the network address is 192.168.10.32, the first usable address (the router, the default gateway of PC1) is 192.168.10.33 and the broadcast address is 192.168.10.63. 192.168.10.0 and 192.168.10.64 belong to other subnets.</p>', 1, 0);
INSERT INTO Type1ImagePath VALUES (5, 'Host PC1 uses the address 192.168.10.45/27, and the router interface on its LAN uses the first usable address of the subnet. Drag the right address onto each placeholder, from top to bottom: the network address of the subnet, the default gateway of PC1, and the broadcast address of the subnet.', 'dragtypeqid232');
INSERT INTO Coordinates VALUES (5, 1, 20, 20, 'Label');
INSERT INTO Coordinates VALUES (5, 2, 20, 80, 'Label');
INSERT INTO Coordinates VALUES (5, 3, 20, 140, 'Label');
INSERT INTO DragDropType1 VALUES (5, 4, '192.168.10.0', 0, 0);
INSERT INTO DragDropType1 VALUES (5, 3, '192.168.10.63', 0, 3);
INSERT INTO DragDropType1 VALUES (5, 1, '192.168.10.32', 0, 1);
INSERT INTO DragDropType1 VALUES (5, 5, '192.168.10.64', 0, 0);
INSERT INTO DragDropType1 VALUES (5, 2, '192.168.10.33', 0, 2);

-- 6 (S)
INSERT INTO Questions VALUES (6, 'Which global configuration command encrypts all plaintext passwords stored in the running configuration of a Cisco router?', 'S', 'NA',
'<p><b>Answer: service password-encryption.</b></p><p>The command applies a weak (type 7) encryption to every plaintext password in the configuration, such as the console and vty line passwords, so they cannot be read over a shoulder. enable secret protects only the privileged EXEC password, crypto key generate rsa creates the keys that SSH needs, and login local makes a line use the local user database.</p>', 2, 0);
INSERT INTO Answers VALUES (6, 1, 'enable secret', 0);
INSERT INTO Answers VALUES (6, 2, 'service password-encryption', 1);
INSERT INTO Answers VALUES (6, 3, 'crypto key generate rsa', 0);
INSERT INTO Answers VALUES (6, 4, 'login local', 0);

-- 7 (DT2, more slots than items: an item fits several slots)
INSERT INTO Questions VALUES (7, 'Drag the transport protocol on the left to each application protocol on the right that runs over it. A transport protocol can be used more than once.', 'DT2', 'NA',
'<p><b>Answer: HTTPS - TCP, TFTP - UDP, SSH - TCP, SNMP - UDP.</b></p><p>HTTPS (port 443) and SSH (port 22) need a reliable, connection-oriented session, so they run over TCP. TFTP (port 69) and SNMP (ports 161 and 162) use UDP: TFTP acknowledges its blocks itself and SNMP sends small requests that can simply be repeated.</p>', 0, 0);
INSERT INTO DragNDrop VALUES (7, 1, 'TCP', 'HTTPS', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (7, 2, 'UDP', 'TFTP', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (7, 3, 'TCP', 'SSH', 0, 0, 1, 1);
INSERT INTO DragNDrop VALUES (7, 4, 'UDP', 'SNMP', 0, 0, 1, 1);

-- 8 (M)
INSERT INTO Questions VALUES (8, 'Which two protocols carry authentication, authorization and accounting (AAA) requests between a network device and an AAA server? (Choose two.)', 'M', 'NA',
'<p><b>Answer: RADIUS and TACACS+.</b></p><p>RADIUS (UDP, an open standard) and TACACS+ (TCP port 49, Cisco) are the two AAA protocols. TACACS+ encrypts the whole payload and separates authentication from authorization, which suits device administration; RADIUS is common for network access. SNMP manages devices, NTP synchronizes clocks and SSH secures remote sessions.</p>', 2, 0);
INSERT INTO Answers VALUES (8, 1, 'RADIUS', 1);
INSERT INTO Answers VALUES (8, 2, 'SNMP', 0);
INSERT INTO Answers VALUES (8, 3, 'TACACS+', 1);
INSERT INTO Answers VALUES (8, 4, 'NTP', 0);
INSERT INTO Answers VALUES (8, 5, 'SSH', 0);

-- 9 (DT3, order)
INSERT INTO Questions VALUES (9, 'Drag the DHCP messages on the left into the boxes on the right in the order in which they are exchanged when a client leases an IPv4 address (top box: first message). One message is not used.', 'DT3', 'NA',
'<p><b>Answer: DHCPDISCOVER, DHCPOFFER, DHCPREQUEST, DHCPACK.</b></p><p>The lease is often remembered as DORA: the client broadcasts a DHCPDISCOVER, a server answers with a DHCPOFFER, the client asks for the offered address with a DHCPREQUEST and the server confirms it with a DHCPACK. A client sends DHCPRELEASE only when it gives its address back.</p>', 1, 0);
INSERT INTO DragNDrop1 VALUES (9, 1, 'DHCPREQUEST', 'DHCPDISCOVER', 0);
INSERT INTO DragNDrop1 VALUES (9, 2, 'DHCPACK', 'DHCPOFFER', 0);
INSERT INTO DragNDrop1 VALUES (9, 3, 'DHCPDISCOVER', 'DHCPREQUEST', 0);
INSERT INTO DragNDrop1 VALUES (9, 4, 'DHCPOFFER', 'DHCPACK', 0);
INSERT INTO DragNDrop1 VALUES (9, 5, 'DHCPRELEASE', 'NA', 0);

-- 10 (S)
INSERT INTO Questions VALUES (10, 'A router learns a route to the same prefix from OSPF, from internal EIGRP and from RIPv2. Which route does it install in its routing table?', 'S', 'NA',
'<p><b>Answer: the EIGRP route.</b></p><p>When routing sources offer the same prefix, the router trusts the one with the lowest administrative distance: internal EIGRP 90, OSPF 110, RIP 120. Metrics are compared only between routes of the same protocol, and routes from different protocols are not load balanced.</p>', 1, 0);
INSERT INTO Answers VALUES (10, 1, 'The OSPF route', 0);
INSERT INTO Answers VALUES (10, 2, 'The EIGRP route', 1);
INSERT INTO Answers VALUES (10, 3, 'The RIPv2 route', 0);
INSERT INTO Answers VALUES (10, 4, 'All three routes, load balanced', 0);

-- 11 (M)
INSERT INTO Questions VALUES (11, 'Which two values does OSPF use to elect the designated router (DR) on a multiaccess segment? (Choose two.)', 'M', 'NA',
'<p><b>Answer: the OSPF interface priority and the router ID.</b></p><p>The router with the highest interface priority (default 1) becomes DR; on a tie the highest router ID wins. A priority of 0 keeps a router out of the election. Bandwidth affects the OSPF cost, not the election, and MAC addresses play no part.</p>', 1, 0);
INSERT INTO Answers VALUES (11, 1, 'The OSPF interface priority', 1);
INSERT INTO Answers VALUES (11, 2, 'The interface bandwidth', 0);
INSERT INTO Answers VALUES (11, 3, 'The router ID', 1);
INSERT INTO Answers VALUES (11, 4, 'The MAC address of the interface', 0);

-- 12 (S)
INSERT INTO Questions VALUES (12, 'Which switch feature limits the number of MAC addresses that can be learned on an access port and can shut the port down when the limit is exceeded?', 'S', 'NA',
'<p><b>Answer: port security.</b></p><p>Port security sets a maximum number of secure MAC addresses per port and a violation mode (protect, restrict or shutdown), which stops MAC flooding attacks. DHCP snooping filters rogue DHCP servers, dynamic ARP inspection checks ARP packets against the snooping bindings, and BPDU guard disables a PortFast port that receives a BPDU.</p>', 2, 0);
INSERT INTO Answers VALUES (12, 1, 'DHCP snooping', 0);
INSERT INTO Answers VALUES (12, 2, 'Port security', 1);
INSERT INTO Answers VALUES (12, 3, 'Dynamic ARP inspection', 0);
INSERT INTO Answers VALUES (12, 4, 'BPDU guard', 0);
