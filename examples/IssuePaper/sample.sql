-- Sample data for the example. Run it on exam.db after src/Schema.sql has made exam.db and
-- bank.db: it fills the exam database and, through the attached bank.db, the question bank.
attach database 'bank.db' as bank;

insert into Store_QuestionType values ('1', '单选题'), ('2', '多选题'), ('3', '判断题'), ('4', '填空题'), ('5', '操作题');
insert into Store_List values ('1', 'bank.db');

insert into Mode_List values ('M1', '综合练习', '1', 100, '');
insert into Mode_Param values
    ('M1', '1', '', '', 1, 10),
    ('M1', '2', '', '', 1, 10),
    ('M1', '3', '', '', 1, 10),
    ('M1', '4', '', '', 1, 10),
    ('M1', '5', '', '', 2, 60);

-- PaperGiveType "0" draws a random paper, any other value reads a stored one.
insert into Exam_List values
    ('E1', '随机试卷考试', 'M1', '0', '2026-12-14 09:00', '2026-12-14 11:00', '0', 120, 100, '1'),
    ('E2', '固定试卷考试', 'M1', '1', '2026-12-14 09:00', '2026-12-14 11:00', '0', 120, 100, '1');
insert into Stdnt_ExamInfo values ('S001', 'E1'), ('S002', 'E2');

insert into bank.Store_KownPoint values ('1', '网络'), ('2', '文档'), ('6', '场景');
insert into bank.Store_Questions values
    (1, '1', '1', '下列哪项是传输层协议？', '1', 'q1.png', 'TCP', 'IP', 'ARP', 'HTTP'),
    (2, '2', '1', '下列哪些是应用层协议？', '1', '', 'HTTP', 'FTP', 'SMTP', 'IP'),
    (3, '3', '1', 'HTTP 默认使用 80 端口。', '1', '', '', '', '', ''),
    (4, '4', '1', 'FTP 的控制连接使用___端口。', '1', '', '21', '', '', ''),
    (5, '5', '2', '按要求编辑文档。', '2', '', '', '', '', ''),
    (6, '5', '6', '按要求完成网站操作。', '2', '', '', '', '', '');
-- Kind 2: the first step names the material file. Kind 6: address and port of each step.
insert into bank.Store_OprateStep values
    (5, 1, '打开文档', 'a.doc', ''),
    (5, 2, '将标题设为黑体', '', ''),
    (5, 3, '保存文档', '', ''),
    (6, 61, '访问网站首页', 'http://www.example.com', '80'),
    (6, 66, '下载文件', 'ftp://files.example.com', '21');

insert into bank.Paper_List values (1, '固定试卷一', 'M1');
insert into bank.Paper_Questions values (1, 1, 1, 10), (1, 3, 2, 10), (1, 5, 3, 80);
